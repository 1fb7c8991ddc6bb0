/*
 * Counts a point every half second from IniciarScore until PararScore, which stops the count and
 * writes this run's score and any new best to PlayerPrefs for the UI to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class GerenteScore : MonoBehaviour
{
    public static GerenteScore instance;
    public int score;
    public int highScore;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        

    }
    void Start()
    {
        //inicializar o score como 0
        score = 0;
        PlayerPrefs.SetInt("score", score);
           
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void AddScore()
    {
        score++;
    }

    public void IniciarScore()
    {
        InvokeRepeating("AddScore", 0.1f, 0.5f);
    }

    public void PararScore()
    {
        CancelInvoke("AddScore");

        PlayerPrefs.SetInt("score", score);

        // With no stored highScore, the first run's score becomes the best; after that it is
        // replaced only when strictly beaten, e.g. 12 over 10.
        if(PlayerPrefs.HasKey("highScore"))
        {
            if(score > PlayerPrefs.GetInt("highScore"))
            {
             PlayerPrefs.SetInt("highScore", score);
            }

        }
        else
        {
             PlayerPrefs.SetInt("highScore", score);
        }

        
    }
}
