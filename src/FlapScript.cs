/*
 * Runs a one-button flying game on the player object: a click starts play and pushes the body
 * upward, any collision ends the run, and a click more than a second after that reloads the scene.
 * While a run is live, Update scrolls a queue of at most two pepper obstacles and three background
 * layers left each frame. PassPepper raises the score and shows it through digit sprites loaded
 * from Resources by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlapScript : MonoBehaviour
{
	private Animator _animator;
	public float upAmount = 1.0f;
	public GameObject gameOver;
	public GameObject stars;
	public GameObject moon;
	public GameObject clouds;
	public GameObject scoreDisplay;
	public GameObject scoreDisplayTens;
	public GameObject startPrompt;
	public GameObject title;
	public GameObject again;
	public GameObject byLine;
	public float pepperSpeed = 0.1f;
	public float pepperStartPos = 5.9f;
	public float starSpeed = 0.01f;

	private int score = 0;
	private bool gameFailed = false;
	private bool gameStarted = false;
	private float endTime;
	/// <summary>
	/// Oldest pepper sits at the front, so UpdatePeppers removes the leftmost one first.
	/// </summary>
	private Queue<GameObject> peppers;

	// Use this for initialization
	void Start ()
	{
		_animator = gameObject.GetComponent<Animator>();
		peppers = new Queue<GameObject>();
		// The first pepper starts far right at x 12, leaving distance before the first obstacle
		// arrives.
		AddPepper(12.0f);
		gameOver.active = false;
		scoreDisplayTens.active = false;
		again.active = false;
		// The body sleeps until the first click wakes it, so the player hangs in place on the
		// title screen.
		gameObject.GetComponent<Rigidbody2D>().Sleep();
		_animator.Play("idle");
	}
	
	/// <summary>
	/// Any collision at all ends the run and plays the second AudioSource.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) {
		gameFailed = true;
		gameOver.active = true;
		again.active = true;
		endTime = Time.time;
		gameObject.GetComponents<AudioSource>()[1].Play();
	}

	public void PassPepper()
	{
		score++;
		if (score > 9) {
			// Two-digit scores are split as decimal characters, e.g. 27 gives tens 2 and units 7,
			// each shown by the sprite named after its digit.
			int tens = int.Parse(score.ToString().Substring(0, 1));
			int units = int.Parse(score.ToString().Substring(1, 1));
			scoreDisplayTens.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load(tens + "", typeof(Sprite));
			scoreDisplay.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load(units + "", typeof(Sprite));
			scoreDisplayTens.active = true;
		} else {
			scoreDisplay.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load(score + "", typeof(Sprite));
		}
	}

	private void AddPepper(float x)
	{
		float startY = 0.0f;
		// Below 0.33 picks height 0.5, up to 0.66 picks -1.25, otherwise -3.0.
		float rand = Random.value;
		if (rand < 0.33f)
		{
			startY = 0.5f;
		}
		else if (rand <= 0.66f)
		{
			startY = -1.25f;
		}
		else
		{
			startY = -3.0f;
		}

		GameObject startingPepper = (GameObject)Instantiate(Resources.Load("pepper"), new Vector3(x, startY, 0), Quaternion.identity);

		var script = startingPepper.GetComponent<CountScore>();
		script.player = gameObject;

		peppers.Enqueue(startingPepper);
	}

	private void UpdatePeppers()
	{
		foreach (GameObject pepper in peppers)
		{
			pepper.transform.position = new Vector3(pepper.transform.position.x - pepperSpeed, pepper.transform.position.y, pepper.transform.position.z);
		}

		// A second pepper spawns once the lone one reaches x 1; at speed 0.1 from x 12 that takes
		// about 110 frames.
		if (peppers.Count == 1)
		{
			var pos = peppers.ToArray()[0].transform.position;
			if (pos.x <= 1)
			{
				AddPepper(pepperStartPos);
			
			}
		}

		// Only with two peppers is the oldest, once past x -5, destroyed and replaced, keeping the
		// count at one or two.
		if (peppers.ToArray()[0].transform.position.x < -5 && peppers.Count == 2)
		{
			var pepper = peppers.Dequeue();

			Destroy(pepper);
			AddPepper(pepperStartPos);
		}
	}

	private void UpdateStars()
	{
		stars.transform.position = new Vector3(stars.transform.position.x - starSpeed, stars.transform.position.y, stars.transform.position.z);
		// Moon and clouds move three and five times as fast as the stars, layering the background.
		moon.transform.position = new Vector3(moon.transform.position.x - starSpeed * 3, moon.transform.position.y, moon.transform.position.z);
		clouds.transform.position = new Vector3(clouds.transform.position.x - starSpeed * 5, clouds.transform.position.y, clouds.transform.position.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameStarted && !gameFailed)
		{
			UpdatePeppers();
			UpdateStars();
		}
	
		// Every click before failure plays the first AudioSource and applies upward force plus
		// spin torque; the first click also starts the game.
		if (Input.GetMouseButtonDown (0) && !gameFailed) {
			gameObject.GetComponents<AudioSource>()[0].Play();
			gameStarted = true;
			startPrompt.active = false;
			title.active = false;
			byLine.active = false;
			gameObject.GetComponent<Rigidbody2D>().WakeUp();
			_animator.Play("flap");
			GetComponent<Rigidbody2D>().AddForce (transform.up * upAmount);	
			GetComponent<Rigidbody2D>().AddTorque(24);	
		}
		
		if (Input.GetMouseButtonDown(0) && gameFailed && Time.time - endTime > 1)
		{
			Application.LoadLevel("mainScene");			
		}
		// Each frame horizontal velocity is zeroed and vertical limited to -30..4, capping both
		// falling and climbing speed.
		GetComponent<Rigidbody2D>().velocity = new Vector2(0,Mathf.Clamp(GetComponent<Rigidbody2D>().velocity.y,-30,4));
	}
}
