/*
 * Unlocks worlds from the saved star total. Start reads TotalStars and displays it. For the one
 * band the total falls in, it enables world buttons, writes one unlock flag and starts a five-step
 * firework chain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldUnlocker : MonoBehaviour
{

	int totalCollectedStars;

	public List<Button> worldButtons;

	[Space(3)]
	public List<GameObject> fireWorks;

	[Space(3)]
	public Text starText;

    // Start is called before the first frame update
    void Start()
    {
        totalCollectedStars = PlayerPrefs.GetInt ( "TotalStars" );
		starText.text = totalCollectedStars + string.Empty;

		// The bands are 15 to 29 for button 0, 30 to 44 for buttons 0 and 1, and 45 or more for
		// buttons 0 to 2. For example, 32 stars enables two buttons and sets World3Unlocked, while
		// under 15 does nothing.
		if( totalCollectedStars >= 15 && totalCollectedStars < 30 )
		{
			StartFireWorks();

			worldButtons[0].interactable = true;

			PlayerPrefs.SetInt("World2Unlocked", 1 );
		}
		else if( totalCollectedStars >= 30 && totalCollectedStars < 45 )
		{
			StartFireWorks();

			worldButtons[0].interactable = true;
			worldButtons[1].interactable = true;

			PlayerPrefs.SetInt("World3Unlocked", 1 );
		}
		else if ( totalCollectedStars >= 45 ) 
		{
			StartFireWorks();

			worldButtons[0].interactable = true;
			worldButtons[1].interactable = true;
			worldButtons[2].interactable = true;

			PlayerPrefs.SetInt("World4Unlocked", 1 );
		}
    }
	void StartFireWorks()
	{
		FireWork1();
	}
	/// <summary>
	/// The fireworks appear at 0, 0.5, 0.8, 1.5 and 2.0 s, so fireWorks needs five entries.
	/// </summary>
	void FireWork1()
	{
		fireWorks[0].SetActive(true);

		Invoke("FireWork2",0.5f );
	}
	void FireWork2()
	{
		fireWorks[1].SetActive(true);

		Invoke( "FireWork3", 0.3f );
	}
	void FireWork3()
	{
		fireWorks[2].SetActive(true);

		Invoke( "FireWork4", 0.7f );
	}
	void FireWork4()
	{
		fireWorks[3].SetActive(true);

		Invoke( "FireWork5", 0.5f );
	}
	void FireWork5()
	{
		fireWorks[4].SetActive(true);
	}
}
