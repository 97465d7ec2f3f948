/*
 * Button handlers that load a scene through LoadingEkrani.LevelYukle, restoring time scale 1 and
 * unpausing audio so a paused game resumes normally in the next scene. birkez lets only the first
 * load call on this instance through, so repeated presses during the loading screen start no
 * second load. Exit quits the application.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadedLevelJava : MonoBehaviour
{
    /// <summary>
    /// Cleared by the first load call and never set back within this class.
    /// </summary>
    public bool birkez = true;
    public virtual void LoadLevelMenu ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("Menu");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelRestart ()
    {
        if(birkez) {
            // Restart reloads the currently loaded scene by its name.
            LoadingEkrani.LevelYukle(Application.loadedLevelName);
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelGarage ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("Garage");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelCity ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("City");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelSnowy ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("Snowy");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelValley ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("Valley");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelArena ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("Arena");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void LoadLevelDesert ()
    {
        if(birkez) {
            LoadingEkrani.LevelYukle("Desert");
            Time.timeScale = 1;
            AudioListener.pause = false;
            birkez = false;
        }
    }
    
    public virtual void Exit ()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }
}
