/*
 * When anything enters this trigger, it reports one pepper pass to the player's FlapScript and
 * plays a sound.
 */
using UnityEngine;

public class CountScore : MonoBehaviour
{
	public GameObject player;
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collider) {
        player.GetComponent<FlapScript>().PassPepper();
        // Disabling the trigger stops the same pass from counting twice.
        gameObject.GetComponent<Collider2D>().enabled = false;
		// Index 2 requires at least three AudioSource components on the player.
		player.GetComponents<AudioSource>()[2].Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
