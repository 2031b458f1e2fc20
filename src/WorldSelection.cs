/*
 * Drives the world-select menu. selectWorld records the pick in the static selectedWorld. Chained
 * Invoke calls then set moveIt on every other world's animator in 0.2 s steps, show that world's
 * level panel and hide the menu. Every step reads worldIndexNo, and resetWorldDefaultAnim clears
 * the flags, which the chain never does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldSelection : MonoBehaviour
{
    /// <summary>
    /// Index of the picked world, 0 to 3, read by each delayed step.
    /// </summary>
    int worldIndexNo;

    Audio audioComponent;

    public static int selectedWorld;

    public GameObject WorldSelectPanel, WorldBackButton;

    [Space(2)]
    public List<Animator> worldAnims;   //world 1,2,3,4

    [Space(3)]
    public List<GameObject> worldPanels;



    // Start is called before the first frame update
    void Start()
    {
        // Audio must be on this GameObject, or the button handlers that call it throw.
        audioComponent = GetComponent<Audio>();
    }

    //-------select world level----
    public void selectWorld( int worldNo )
    {
        audioComponent.worldbuttonSound();
        WorldBackButton.SetActive ( false );

        worldIndexNo = worldNo;

        // Out-of-range numbers still overwrite worldIndexNo but start nothing and leave
        // selectedWorld as it was.
        if( worldNo == 0 ) //world - 1
        {
            selectedWorld = 1;
            move2ndWorld();

        }
        else if( worldNo == 1 )  //world - 2
        {
            selectedWorld = 2;
            move1stWorld();
        }
        else if( worldNo == 2 )  //world - 3
        {
            selectedWorld = 3;
            move1stWorld();
        }
        else if ( worldNo == 3 ) //world - 4
        {
            selectedWorld = 4;
            move1stWorld();
        }
    }  //selectWorld() finish..


    //----move world animation--
    void move1stWorld()
    {
        worldAnims[0].SetBool("moveIt", true);
        // Invoke finds methods by their name string, so renaming a step breaks the chain without a
        // compile error.
        Invoke ( "move2ndWorld" , 0.2f );

    }
    void move2ndWorld()
    {
        // For index 1: animator 0 moves at 0 s, this step skips animator 1 and calls move3rdWorld
        // at once, animator 3 moves at 0.4 s, and the levels show at 1.1 s.
        if( worldIndexNo == 0 || worldIndexNo == 2 || worldIndexNo == 3 )
        {
            worldAnims[1].SetBool("moveIt", true);
            Invoke ( "move3rdWorld", 0.2f );
        }
        else 
            move3rdWorld();
    }
    void move3rdWorld()
    {
        if( worldIndexNo == 0 || worldIndexNo == 1 || worldIndexNo == 3 )
        {
            worldAnims[2].SetBool("moveIt", true);
        }
        
        Invoke ( "move4thWorld", 0.2f );
    }
    void move4thWorld()
    {
        if( worldIndexNo == 0 || worldIndexNo == 1 || worldIndexNo == 2 )
        {
            worldAnims[3].SetBool("moveIt", true);
            Invoke ( "activateWorldLevels",0.7f );
        }

        // Index 3 skips animator 3 but still needs the panel switch.
        if( worldIndexNo == 3 )
        {
            Invoke ( "activateWorldLevels",0.7f );
        }
    }
    void activateWorldLevels()
    {
        for( int i = 0; i < worldPanels.Count; i++ )
        {
            if( i == worldIndexNo ) 
            {
                worldPanels[worldIndexNo].SetActive(true);
                break;
            }
        }

        WorldSelectPanel.SetActive ( false );
    }
    //--move world animation finish

    //------WorldSelectPanel--------
    public void ActivateWorldSelectPanel()
    {
        WorldBackButton.SetActive(true);

        audioComponent.normalButtonSound();

        WorldSelectPanel.SetActive(true);

        for( int i = 0; i < worldPanels.Count; i++ )
        {
            worldPanels[worldIndexNo].SetActive(false);
        }
    }

    //---------- Reset All worlds---
    public void resetWorldDefaultAnim()
    {
        WorldBackButton.SetActive(true);

        worldAnims[0].SetBool("moveIt", false);
        worldAnims[1].SetBool("moveIt", false);
        worldAnims[2].SetBool("moveIt", false);
        worldAnims[3].SetBool("moveIt", false);
    }
}
