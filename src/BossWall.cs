/*
 * Slides a wall of four bomb children leftwards at 5 units per second and, two seconds after
 * start, rearranges the bombs once into new vertical slots. Countdown waits and then starts
 * ChangePositions, which picks four different slots from 1 to 4. The bombs then move to those
 * slots one after another, each finishing before the next begins. A moving bomb is tilted 45
 * degrees toward its travel, then snapped upright onto its exact slot.
 */
using UnityEngine;
using System.Collections;

public class BossWall : MonoBehaviour 
{
	//DESCRIPTION: This script dictates the moving walls in boss level 3

	//Boss Wall
	private GameObject bomb1;
	private GameObject bomb2;
	private GameObject bomb3;
	private GameObject bomb4;

	//Bomb Opening Spots
	private int bomb1NewPosY;
	private int bomb2NewPosY;
	private int bomb3NewPosY;
	private int bomb4NewPosY;

	private bool notChanging;

	// Use this for initialization
	void Start () 
	{
		bomb1 = gameObject.transform.FindChild ("Bomb1").gameObject;
		bomb2 = gameObject.transform.FindChild ("Bomb2").gameObject;
		bomb3 = gameObject.transform.FindChild ("Bomb3").gameObject;
		bomb4 = gameObject.transform.FindChild ("Bomb4").gameObject;

		StartCoroutine ("Countdown");
	}

	/// <summary>
	/// Speed is scaled by frame time, so the wall moves left at 5 world units per second whatever
	/// the frame rate.
	/// </summary>
	void Update() 
	{
		//Move wall
		gameObject.transform.position = new Vector2 (transform.position.x - 5f * Time.deltaTime, transform.position.y);
	}

	//Countdown for how often the wall moves
	private IEnumerator Countdown()
	{
		yield return new WaitForSeconds (2f);
		// Runs once: neither Countdown nor ChangePositions starts itself again, so the bombs are
		// rearranged a single time.
		StartCoroutine ("ChangePositions");
	}

	//Move the walls
	private IEnumerator ChangePositions()
	{
		//Assign random openings
		int p1 = Random.Range (1, 5);
		// The integer Random.Range excludes its upper bound, so every pick lies in 1 to 4.
		int p2 = Random.Range (1, 5);

		if (p2 == p1) 
		{
			// Redraws until distinct; each later pick excludes all earlier ones, so p1 to p4
			// always end up as the four slots 1 to 4 in some order.
			while (p2 == p1) 
			{
				p2 = Random.Range (1, 5);
			}
		}

		int p3 = Random.Range (1, 5);

		if (p3 == p2 || p3 == p1) 
		{
			while (p3 == p1 || p3 == p2) 
			{
				p3 = Random.Range (1, 5);
			}
		}

		int p4 = Random.Range (1, 5);

		if (p4 == p1 || p4 == p2 || p4 == p3) 
		{
			while (p4 == p1 || p4 == p2 || p4 == p3) 
			{
				// With three slots taken, only one of the four values ends this loop, so it takes
				// four draws on average.
				p4 = Random.Range (1, 5);
			}
		}

		//Convert random int to position
		if (p1 == 1) 
		{
			// Each branch in these four blocks keeps its value, so p1 to p4 are used directly as
			// target local y positions.
			p1 = 1;
		}

		else if (p1 == 2) 
		{
			p1 = 2;
		}

		else if (p1 == 3) 
		{
			p1 = 3;
		}
		
		else if (p1 == 4) 
		{
			p1 = 4;
		}

		if (p2 == 1) 
		{
			p2 = 1;
		}

		else if (p2 == 2) 
		{
			p2 = 2;
		}
		
		else if (p2 == 3) 
		{
			p2 = 3;
		}
		
		else if (p2 == 4) 
		{
			p2 = 4;
		}

		if (p3 == 1) 
		{
			p3 = 1;
		}

		else if (p3 == 2) 
		{
			p3 = 2;
		}
		
		else if (p3 == 3) 
		{
			p3 = 3;
		}
		
		else if (p3 == 4) 
		{
			p3 = 4;
		}

		if (p4 == 1) 
		{
			p4 = 1;
		}
		
		else if (p4 == 2) 
		{
			p4 = 2;
		}
		
		else if (p4 == 3) 
		{
			p4 = 3;
		}
		
		else if (p4 == 4) 
		{
			p4 = 4;
		}

		//Change positions of bombs through transform position and resetting local euler angle
		if (bomb1.transform.localPosition.y > p1) 
		{
			// Moves 10 units per second, a frame at a time; yield return 0 waits one frame. Going
			// from y 4 to slot 1 takes about 0.3 seconds.
			while (bomb1.transform.localPosition.y > p1) 
			{
				// The x is taken from bomb2's local x, here and for bombs 3 and 4, so the bombs
				// share bomb2's column.
				bomb1.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb1.transform.localPosition.y - 10f * Time.deltaTime);
				bomb1.transform.localEulerAngles = new Vector3(0f, 0f, 45f );
				yield return 0;
			}
		}
		
		else if (bomb1.transform.localPosition.y < p1) 
		{
			while (bomb1.transform.localPosition.y < p1) 
			{
				bomb1.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb1.transform.localPosition.y + 10f * Time.deltaTime);
				bomb1.transform.localEulerAngles = new Vector3(0f, 0f, -45f );
				yield return 0;
			}
		}
		
		//Reset Rotation
		bomb1.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, p1);
		bomb1.transform.localEulerAngles = new Vector3(0f, 0f, 0f );
		
		//Change positions of bombs through transform position and resetting local euler angle
		if (bomb2.transform.localPosition.y > p2) 
		{
			while (bomb2.transform.localPosition.y > p2) 
			{
				bomb2.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb2.transform.localPosition.y - 10f * Time.deltaTime);
				bomb2.transform.localEulerAngles = new Vector3(0f, 0f, 45f );
				yield return 0;
			}
		}
		
		else if (bomb2.transform.localPosition.y < p2) 
		{
			while (bomb2.transform.localPosition.y < p2) 
			{
				bomb2.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb2.transform.localPosition.y + 10f * Time.deltaTime);
				bomb2.transform.localEulerAngles = new Vector3(0f, 0f, -45f );
				yield return 0;
			}
		}
		
		//Reset Rotation
		bomb2.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, p2);
		bomb2.transform.localEulerAngles = new Vector3(0f, 0f, 0f );

		//Change positions of bombs through transform position and resetting local euler angle
		if (bomb3.transform.localPosition.y > p3) 
		{
			while (bomb3.transform.localPosition.y > p3) 
			{
				bomb3.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb3.transform.localPosition.y - 10f * Time.deltaTime);
				bomb3.transform.localEulerAngles = new Vector3(0f, 0f, 45f );
				yield return 0;
			}
		}
		
		else if (bomb3.transform.localPosition.y < p3) 
		{
			while (bomb3.transform.localPosition.y < p3) 
			{
				bomb3.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb3.transform.localPosition.y + 10f * Time.deltaTime);
				bomb3.transform.localEulerAngles = new Vector3(0f, 0f, -45f );
				yield return 0;
			}
		}
		
		//Reset Rotation
		bomb3.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, p3);
		bomb3.transform.localEulerAngles = new Vector3(0f, 0f, 0f );
		
		//Change positions of bombs through transform position and resetting local euler angle
		if (bomb4.transform.localPosition.y > p4) 
		{
			// Bomb4 starts only after bomb3 is placed, so the last bomb settles after the sum of
			// all four moves.
			while (bomb4.transform.localPosition.y > p4) 
			{
				bomb4.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb4.transform.localPosition.y - 10f * Time.deltaTime);
				bomb4.transform.localEulerAngles = new Vector3(0f, 0f, 45f );
				yield return 0;
			}
		}
		
		else if (bomb4.transform.localPosition.y < p4) 
		{
			while (bomb4.transform.localPosition.y < p4) 
			{
				bomb4.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, bomb4.transform.localPosition.y + 10f * Time.deltaTime);
				bomb4.transform.localEulerAngles = new Vector3(0f, 0f, -45f );
				yield return 0;
			}
		}
		
		//Reset Rotation
		bomb4.transform.localPosition = new Vector2 (bomb2.transform.localPosition.x, p4);
		bomb4.transform.localEulerAngles = new Vector3(0f, 0f, 0f );
	}
}
