/*
 * Singleton for the screens: Start shows the stored best, IniciarJogo hides the start text and
 * plays the panel animation, FimDoJogo fills the game-over panel from PlayerPrefs and removes the
 * ball after three seconds, and the other public methods restart, pause or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GerenteUI : MonoBehaviour
{
    
    public static GerenteUI instance;
    
    public GameObject bola;
    public GameObject zigzagPanel ;
    public GameObject gameOverPanel;
    public GameObject textoInicio;

    public Text score;
    public Text highScore1;
    public Text highScore2;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        highScore1.text = "Maior Pontuação: " + PlayerPrefs.GetInt("highScore").ToString();
    }

    public void IniciarJogo()
    {
        textoInicio.SetActive(false);
        zigzagPanel.GetComponent<Animator>().Play("panelUp");
    }

    public void FimDoJogo()
    {
        score.text = PlayerPrefs.GetInt("score").ToString();
        highScore2.text = PlayerPrefs.GetInt("highScore").ToString();
        gameOverPanel.SetActive(true);
        Destroy(bola,3);
    }

    public void Reiniciar()
    {
        SceneManager.LoadScene(0);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Pausar()
    {
        // Toggles between stopped and normal time; any timeScale other than 0 is set to 0, and 0
        // goes back to 1.
        if(Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }

    public void Sair()
    {
        Application.Quit();
    }
}
