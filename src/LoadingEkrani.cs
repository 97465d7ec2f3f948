/*
 * Loading overlay kept as one instance across scenes: LevelYukle creates it from the
 * "LoadingEkrani" resource on first use and starts an asynchronous load with activation held back.
 * Update fades the panel and text in, then lets the new scene activate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LoadingEkrani : MonoBehaviour
{
    [NonSerialized]
    private static LoadingEkrani instance;
    public RawImage panel;
    public Text yazi;
    public float animasyonHizi = 1.25f;
    AsyncOperation loadingIslemi;
    public static void LevelYukle (string levelAdi)
    {
        if(instance == null) {
            instance = UnityEngine.Object.Instantiate(Resources.Load("LoadingEkrani", typeof(GameObject)) as GameObject).GetComponent<LoadingEkrani>();
            UnityEngine.Object.DontDestroyOnLoad(instance.gameObject);
        }
        instance.gameObject.SetActive(true);
        instance.loadingIslemi = Application.LoadLevelAsync(levelAdi);
        instance.loadingIslemi.allowSceneActivation = false;
    }
    
    public virtual void Awake ()
    {
        Color b = panel.color;
        b.a = 0;
        panel.color = b;
        Color c = yazi.color;
        c.a = 0;
        yazi.color = c;
    }
    
    public virtual void Update ()
    {
        // While activation is held, progress stops at 0.9, so the text shows "Loading %090" until
        // the fade completes.
        yazi.text = ("Loading %" + (loadingIslemi.progress * 100).ToString("000"));
        if(loadingIslemi.isDone) {
            this.gameObject.SetActive(false);
        }
        else {
            Color b = panel.color;
            b.a += animasyonHizi * Time.deltaTime;
            panel.color = b;
            Color d = yazi.color;
            d.a += animasyonHizi * Time.deltaTime;
            yazi.color = d;
            // At animasyonHizi 1.25 full alpha comes after 0.8 s, and only then does the scene
            // switch.
            if(panel.color.a >= 1) {
                loadingIslemi.allowSceneActivation = true;
            }
        }
    }
}
