using UnityEngine;

public class GerenteGame : MonoBehaviour
{
    public static GerenteGame instance; 
    public bool gameOver;
    
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }


    void Start()
    {
        // Every scene load counts toward the ad cadence, so restarting the game advances it.
        UnityAdsManager.instance.ShowAds();
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void IniciarJogo()
    {
        GerenteUI.instance.IniciarJogo();
        GerenteScore.instance.IniciarScore();
        // Found by GameObject name, so the generator object must be named exactly this.
        GameObject.Find("GeradorDePlataforma").GetComponent<GeradorDePlataforma>().IniciarGeradorPlataforma();

    }

    public void FimDoJogo()
    {
        // Saves first, so the UI reads this run's score and high score.
        GerenteScore.instance.PararScore();
        GerenteUI.instance.FimDoJogo();
        gameOver = true;
    }
}
