/*
 * Level-select screen for 28 levels split into seven groups of four, reading progress from
 * PlayerPrefs keys completed_level_0 to completed_level_27, where 1 means finished. Start reads
 * progress once, shows group badges and locks, places the player marker and counts visits for
 * interstitial ads. Group buttons call group_level to pick a group and open the level panel, and
 * Update refreshes that panel's four slots each frame. Level buttons call button_id_level, which
 * adds the group offset and loads the group's map scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class select_level : MonoBehaviour {

	public Button[] Button_level_group;
	public Image[] Image_locked_level;
	public Image[] image_locked;
	public Image[] image_completed_group;
	public Image panel_level_selected;
	public Image player_pos;
	public Text[] text_name_level;
	
	int ads;

	/// <summary>
	/// Index is group*4 + slot, so the last level of group g sits at 4g+3, and finishing it opens
	/// group g+1.
	/// </summary>
	private int [] completed_level  = new int[28] ;
	/// <summary>
	/// Selected group, 0 to 6, changed only by group_level and 0 until then.
	/// </summary>
	private int _group_level ;
	private int _level;
	void Start () {

	ads = PlayerPrefs.GetInt("ads");//nhan vao so ads xem co hay khong trug toi 3

	// The stored counter goes 0, 1, 2; on reaching 2 an interstitial is loaded and the counter
	// resets, so one load happens per three visits.
	if(ads >= 2){
		AdmobAd.Instance().LoadInterstitialAd(false);
		PlayerPrefs.SetInt ("ads",0);
		}
	else PlayerPrefs.SetInt ("ads",ads + 1);

	for(int i = 0; i < completed_level.Length; i++)
			{
			completed_level[i] = PlayerPrefs.GetInt("completed_level_" + i);
				
				// Badge k shows when level 4k+3 is done; lock k shows when it is not, marking
				// group k+1 as closed. For example, with levels 3 and 7 done and 11 not, badges 0
				// and 1 and lock 2 appear.
				if(i == 3 & completed_level[i] == 1)// nhan vao group level
				  {
					 image_completed_group[0].gameObject.SetActive(true);
				  }
				 if(i == 7 & completed_level[i] == 1)
					{
					  image_completed_group[1].gameObject.SetActive(true);
						
					}else if(i == 3 & completed_level[3] == 0)
						   {
							 image_locked[0].gameObject.SetActive(true);
						   }
				 if(i == 11 & completed_level[i] == 1)
					{
					  image_completed_group[2].gameObject.SetActive(true);
					}else if(i == 7 & completed_level[7] == 0){
					  image_locked[1].gameObject.SetActive(true);
					  }
				 if(i == 15 & completed_level[i] == 1)
					{
					   image_completed_group[3].gameObject.SetActive(true);
					  }else if(i == 11 & completed_level[11] == 0)
							  {
								image_locked[2].gameObject.SetActive(true);
							  }
				 if(i == 19 & completed_level[i] == 1)
					{
					  image_completed_group[4].gameObject.SetActive(true);

					}else if(i == 15 & completed_level[15] == 0)
							{
							  image_locked[3].gameObject.SetActive(true);
							}
				 if(i == 23 & completed_level[i] == 1)
					{
					  image_completed_group[5].gameObject.SetActive(true);

					}else if(i == 19 & completed_level[19] == 0)
						   {
							 image_locked[4].gameObject.SetActive(true);
						   }
				 if(i == 27 & completed_level[i] == 1)
					{
					  image_completed_group[6].gameObject.SetActive(true);

					}else if(i == 23 & completed_level[23] == 0)
							{
							  image_locked[5].gameObject.SetActive(true);
							}
			}
				// The marker goes 5 units above the button of the group whose last level is
				// unfinished while the previous group's last level is done, and it is hidden once
				// level 27 is done.
				if(completed_level[3] == 0)
				{
				player_pos.transform.parent = Button_level_group[0].transform;
				player_pos.transform.position = new Vector2(Button_level_group[0].transform.position.x,Button_level_group[0].transform.position.y + 5);
				}
				if(completed_level[3] == 1 & completed_level[7] == 0)
				{
				player_pos.transform.parent = Button_level_group[1].transform;
				player_pos.transform.position = new Vector2(Button_level_group[1].transform.position.x,Button_level_group[1].transform.position.y + 5);
				}
				if(completed_level[7] == 1 & completed_level[11] == 0)
				{
				player_pos.transform.parent = Button_level_group[2].transform;
				player_pos.transform.position = new Vector2(Button_level_group[2].transform.position.x,Button_level_group[2].transform.position.y + 5);
				}
				if(completed_level[11] == 1 & completed_level[15] == 0)
				{
				player_pos.transform.parent = Button_level_group[3].transform;
				player_pos.transform.position = new Vector2(Button_level_group[3].transform.position.x,Button_level_group[3].transform.position.y + 5);
				}
				if(completed_level[15] == 1 & completed_level[19] == 0)
				{
				player_pos.transform.parent = Button_level_group[4].transform;
				player_pos.transform.position = new Vector2(Button_level_group[4].transform.position.x,Button_level_group[4].transform.position.y + 5);
				}
				if(completed_level[19] == 1 & completed_level[23] == 0)
				{
				player_pos.transform.parent = Button_level_group[5].transform;
				player_pos.transform.position = new Vector2(Button_level_group[5].transform.position.x,Button_level_group[5].transform.position.y + 5);
				}
				if(completed_level[23] == 1 & completed_level[27] == 0)
				{
				player_pos.transform.parent = Button_level_group[6].transform;
				player_pos.transform.position = new Vector2(Button_level_group[6].transform.position.x,Button_level_group[6].transform.position.y + 5);
				}
				if(completed_level[27] == 1)
				{
				player_pos.gameObject.SetActive(false);
				}
	}



	
	void Update () {

		// Slots are indexed 0 to 3 within the group. A done level shows its name and hides its
		// lock; an undone level past the group's first slot is locked only when the level before
		// it is also undone, so the next playable level keeps its scene state. For example, in
		// group 1 with only level 4 done, slot 1 is untouched and slots 2 and 3 are locked.
		for(int i = _group_level * 4; i < _group_level * 4 + 4 ; i++)
						{
						 if(completed_level[i] == 0)
							{
								int level_id = i - (_group_level * 4);
						
									 if(level_id > 0 )
									 {
									   if(i > 0 & completed_level[i-1] == 0)
										{				
										  text_name_level[i - _group_level * 4].gameObject.SetActive(false);
										  Image_locked_level[i - _group_level * 4].gameObject.SetActive(true);
									
									  }
								 }

							}else
								{	 
								  text_name_level[i - _group_level * 4].gameObject.SetActive(true);
								  Image_locked_level[i - _group_level * 4].gameObject.SetActive(false);  	
							    }
						}
	}

			public void button_id_level(int id_level)
			{	 
				// Slot plus group offset: group 2 slot 1 gives level 9, which loads only if level
				// 8 is done, while level 0 always loads. The chosen level is saved under the key
				// level for the map scene.
				_level = id_level + (_group_level * 4);
				
						if(_level == 0)
						{
						 PlayerPrefs.SetInt("level",_level);
					     Application.LoadLevel("map_"+_group_level);
						}else
						{
						  if(completed_level[_level-1] == 1)
						   {
						     PlayerPrefs.SetInt("level",_level);
						     Application.LoadLevel("map_"+_group_level);
						  }
				   }
			}
										
			/// <summary>
			/// Group 0 always opens; group g from 1 to 6 opens only when level 4g-1 is done.
			/// Otherwise nothing changes, so the earlier group stays selected and the panel keeps
			/// its state.
			/// </summary>
			public void group_level(int id_group)
				{
						if(id_group == 0)
					    {
						   _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
						if(completed_level[3] == 1 & id_group == 1)
					    {
						  _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
						if(completed_level[7] == 1 & id_group == 2)
					    {
						  _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
						if(completed_level[11] == 1 & id_group == 3)
					    {
						  _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
						if(completed_level[15] == 1 & id_group == 4)
					    {
						  _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
						if(completed_level[19] == 1 & id_group == 5)
					    {
						  _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
						if(completed_level[23] == 1 & id_group == 6)
					    {
						  _group_level = id_group;
						  panel_level_selected.gameObject.SetActive(true);
					     }
				}
			/// <summary>
			/// Id 0 returns to the menu scene, ids 1 and 2 open store pages, and other ids do
			/// nothing.
			/// </summary>
			public void button(int id_button)
			{
				if(id_button == 0)//button back
				{
				  Application.LoadLevel("menu");
				}
				 if (id_button == 1)
				{
					Application.OpenURL("http://play.google.com/store/apps/developer?id=ExampleStudio");
				}
				 if (id_button == 2)
						{
							Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.game");
						}
	      }
}
