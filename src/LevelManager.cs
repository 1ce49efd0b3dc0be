using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles level progression, debug hotkeys, and the win checks for each game mode.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Levelmanager;
    List<string> Winners = new List<string>();
    public float WaitTimeUntilNextLevel = 3f;

    GameObject[] Huracanes;

    GameObject[] Players;


    public bool GMSeveralHuracan;

    public bool GMOneHuracan = true;
    public bool GMRace;

    
    public bool GogMode = true;
    GameObject ObjectiveHuracan;

    /// <summary>
    /// Reads the objective's LastContacted field to find the last object that touched it.
    /// </summary>
    OnContactDestroy Chapuza; //Como tengo las variables de contacto entre objetos manejadas por eventos 
    //no se me ocurre otra forma no del todo chapucera de saber cuál fue el último objeto que ha chocado con el
    //objetivo.


    // Start is called before the first frame update
    void Start()
    {
        Huracanes = GameObject.FindGameObjectsWithTag("Huracan");
        Players = GameObject.FindGameObjectsWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        //Aseguramos caso en que el gamemode sea through lvl
        if(GMSeveralHuracan || GogMode)
        {
            // Keys 1, 2 and 3 go to the next level, restart, and go back a level, relying on build
            // order.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                NextLevel();
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
           
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            
        
            }

            if (Input.GetKeyDown(KeyCode.Alpha3))
            {

                // On build index 0 this asks for scene -1.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);


            }
        }

        
        
        // The mode flags are independent, so more than one check can run in the same frame.
        if (GMOneHuracan)
        {
            GmOneHuracan();
        }

        if (GMRace)
        {
            GmRace();
        }

        if (GMSeveralHuracan)
        {
            GmSeveralhurricanes();
        }
    }
    

    void GmOneHuracan()
    {
        int NullObjects = 0;

        for (int i = 0; i < Players.Length; i++)
        {
            if (Players[i] == null)
            {
                NullObjects++;
            }
        }

        // Fires when exactly one player remains. Players is only gathered in Start, so the count
        // is based on that starting set.
        if (Players.Length - 1 == NullObjects)
        {
            for (int i = 0; i < Players.Length; i++)
            {
                if (Players[i] != null)
                {
                    Winners.Add(Players[i].name);
                    // This is inside the loop, but only one player is non-null when it runs.
                    NextLevel();
                }
                
            }
        }

    }


    /// <summary>
    /// It expects every hurricane to have a Health with Owner assigned.
    /// </summary>
    void GmSeveralhurricanes()
    {
        int NullObjects = 0;

        for (int i = 0; i < Huracanes.Length; i++)
        {
            if(Huracanes[i] == null)
            {
                NullObjects++;
            }
        }

        if(Huracanes.Length - 1 == NullObjects)
        {
            for (int i = 0; i < Huracanes.Length; i++)
            {
                if (Huracanes[i] != null)
                {
                    Winners.Add(Huracanes[i].GetComponent<Health>().Owner.name);
                }
            }
            NextLevel();
        }

    }

    void GmRace()
    {
        
        // Looks up the objective every frame and throws if none is tagged.
        ObjectiveHuracan = GameObject.FindGameObjectWithTag("ObjectiveHuracan");
        Chapuza = ObjectiveHuracan.GetComponent<OnContactDestroy>();

        if (Chapuza.LastContacted)
        {
            Winners.Add(Chapuza.LastContacted.name);
            NextLevel();
        }

    }


    public void Quit()
    {
        Application.Quit();
    }



    public void NextLevel()
    {
        // The build index after the last scene is not valid.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
