/*
 * Shows the tutorial text at start, then changeText reveals the start button and switches to the
 * ready message.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject startButton;
	public UnityEngine.UI.Text text;
	string tutorialText;
	string gameStartText;

	// Use this for initialization
	void Start () {

		tutorialText="Click where index finger points. And press it until it eats it. This is the center between these two.";
		gameStartText="Click the start button when you are ready. ";
		text.text = tutorialText;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// gameStartText is only assigned in Start, so this must run after Start.
	/// </summary>
	public void changeText()
	{
		startButton.SetActive(true);
		text.text = gameStartText;
	}

}
