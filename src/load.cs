/*
 * Cargo piece: on its first terrain contact it lowers the shared load count once and is destroyed
 * after 3 seconds. Entering a Shop trigger before that lowers the count and destroys it at once.
 */
using UnityEngine;

public class load : MonoBehaviour
{

    private bool active;

    void Start()
    {
        active = false;
    }

    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Terrain") && !active)
        {
            GUI_Element.load -= 1;
            active = true;
            Destroy(gameObject, 3);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Shop" && !active)
        {
            GUI_Element.load -= 1;
            Destroy(gameObject);
        }
    }
}
