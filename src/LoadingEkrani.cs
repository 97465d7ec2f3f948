using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityEngine.UI;

[Serializable]
public class LoadingEkrani : MonoBehaviour
{
    /// <summary>
    /// One shared instance, built on first use from the Resources prefab "LoadingEkrani" and kept
    /// across scene loads.
    /// </summary>
    [NonSerialized]
    private static LoadingEkrani instance;
    public RawImage panel;
    public Text yazi;
    public float animasyonHizi = 1.25f;
    AsyncOperation loadingIslemi;
    public static void LevelYukle (string levelAdi)
    {
        if(instance == null) {
            instance = (LoadingEkrani)UnityEngine.Object.Instantiate(Resources.Load("LoadingEkrani", typeof(GameObject)) as GameObject).GetComponent(typeof(LoadingEkrani));
            UnityEngine.Object.DontDestroyOnLoad(instance.gameObject);
        }
        instance.gameObject.SetActive(true);
        instance.loadingIslemi = Application.LoadLevelAsync(levelAdi);
        // Holds activation so the scene does not switch before the fade is complete.
        instance.loadingIslemi.allowSceneActivation = false;
    }
    
    /// <summary>
    /// Runs only when the prefab is instantiated. Later loads start from the alpha the last fade
    /// left, at 1 or above, so activation is allowed on the first frame.
    /// </summary>
    public virtual void Awake ()
    {
        int a = 0;
        Color b = panel.color;
        float motbb = b.a = a;
        panel.color = b;
        int mottbt = 0;
        Color c = yazi.color;
        float motcc = c.a = mottbt;
        yazi.color = c;
    }
    
    public virtual void Update ()
    {
        // Unity's progress stops at 0.9 while activation is held, shown as "Loading %090".
        yazi.text = ("Loading %" + (loadingIslemi.progress * 100).ToString("000"));
        if(loadingIslemi.isDone) {
            // Hidden, not destroyed, so the next load reuses it.
            this.gameObject.SetActive(false);
        }
        else {
            // At 1.25 per second the panel is opaque after 0.8 s, and only then may the scene
            // activate.
            float a = panel.color.a + animasyonHizi * Time.deltaTime;
            Color b = panel.color;
            float motbb = b.a = a;
            panel.color = b;
            float c = yazi.color.a + animasyonHizi * Time.deltaTime;
            Color d = yazi.color;
            float motdd = d.a = c;
            yazi.color = d;
            if(panel.color.a >= 1) {
                loadingIslemi.allowSceneActivation = true;
            }
        }
    }
}
