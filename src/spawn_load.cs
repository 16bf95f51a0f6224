/*
 * Spawns the chosen prefab at this object's position and rotation, raising GUI_Element.load and
 * using one type_load count.
 */
using UnityEngine;

public class spawn_load : MonoBehaviour {
	public GameObject[] load;
	void Start () {
	
	}

	void Update () {
	
	}
    public void spawn(int id_load){
		GUI_Element.load++;
		GUI_Element.type_load[id_load]--;
			Instantiate(load[id_load],transform.position,transform.rotation);
		
		
	}
}
