/*
 * Checks the game through the same commands as the console and through Motor frames, reading
 * console output, component state and the saved prefs file. The constructor clears the prefs file,
 * captures Console output in saida and reloads scene 0, so each test starts fresh. Linhas counts
 * printed lines by prefix, Caminho lists live platforms in creation order, and Pilotar steers the
 * ball by clicking where the path turns.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Cada teste parte de uma cena nova e de PlayerPrefs vazio, em série.
public class JogoTestes
{
    readonly StringWriter saida = new StringWriter();

    public JogoTestes()
    {
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(saida);
        // Iniciar first clears every kept flag, so even objects kept across loads are destroyed.
        Motor.Iniciar(Programa.Cena);
    }

    static GameObject Bola => GameObject.Find("Bola");
    static Vector3 Velocidade => Bola.GetComponent<Rigidbody>().velocity;
    static Vector3[] Caminho() => Motor.objetos.Where(o => o.name == "Plataforma").Select(o => o.transform.position).ToArray();
    int Linhas(string texto) => saida.ToString().Split('\n').Count(l => l.StartsWith(texto));
    static void Rodar(params string[] comandos) => Array.ForEach(comandos, Programa.Executar);

    /// <summary>
    /// Runs frames with no limit until GerenteGame reports the end.
    /// </summary>
    static void EsperarFimDoJogo() { while (!GerenteGame.instance.gameOver) Motor.Quadro(); }

    // Toca para começar e no centro de cada plataforma onde o caminho dobra.
    static void Pilotar(float segundos)
    {
        // espera 0.02 rounds to one frame, in which the first click is taken.
        Rodar("toque", "espera 0.02");
        for (int i = 0; i < segundos * 60; i++)
        {
            Vector3 b = Bola.transform.position;
            Vector3[] c = Caminho();
            int k = Array.FindIndex(c, p => Math.Abs(p.x - b.x) <= 1.5f && Math.Abs(p.z - b.z) <= 1.5f);
            // Clicks when the next platform lies off the current heading and the ball has reached
            // this platform's centre; for example, heading +z on (0, 0, 3) with (3, 0, 3) next, 3
            // > 3 is false while the heading test is true, so it clicks once z reaches 3.
            if (c[k + 1].z > c[k].z != Velocidade.z > 0 && (Velocidade.z > 0 ? b.z >= c[k].z : b.x >= c[k].x)) Motor.Clicar();
            Motor.Quadro();
        }
    }

    [Fact]
    public void PrimeiroToqueIniciaACorrida()
    {
        Rodar("espera 0.1", "toque", "espera 0.25");
        Assert.False(GerenteUI.instance.textoInicio.activeSelf);
        Assert.Equal(1, Linhas("ZigzagPanel anima panelUp"));
        Assert.True(Bola.transform.position.z > 1);
        Assert.Equal(1, GerenteScore.instance.score);
    }

    [Fact]
    public void CadaToqueSeguinteViraABola()
    {
        foreach (float x in new[] { 0, 5, 0 })
        {
            Rodar("toque", "espera 0.05");
            // Each click must switch the heading between +z and +x at the speed 5 set in Cena.
            Assert.Equal(new Vector3(x, 0, 5 - x), Velocidade);
        }
    }

    [Fact]
    public void CaminhoCresceAFrenteAteOFimDoJogo()
    {
        Rodar("espera 0.05");
        Assert.Equal(21, Caminho().Length);
        Pilotar(2);
        // Instantiate prints "Plataforma em" for every copy, so this counts copies, not live
        // platforms.
        Assert.Equal(30, Linhas("Plataforma em"));
        EsperarFimDoJogo();
        int feitas = Linhas("Plataforma em");
        Rodar("espera 1");
        Assert.Equal(feitas, Linhas("Plataforma em"));
        for (int carga = 0; carga < 7; carga++) Rodar("reiniciar", "espera 0.05");
        // Over eight loads, diamonds must be 10 to 40 percent of the copied platforms.
        Assert.InRange(Linhas("Diamante em") / (float)Linhas("Plataforma em"), 0.1f, 0.4f);
    }

    [Fact]
    public void PlataformaCaiQuandoABolaSaiESomeDepois()
    {
        GameObject inicio = GameObject.Find("Plataforma");
        Rodar("toque", "espera 0.5");
        Assert.Equal(0, inicio.transform.position.y);
        Rodar("espera 1");
        Assert.True(GameObject.Find("CheckPoint").transform.position.y < 0);
        Rodar("espera 2");
        // == is used because a destroyed object equals null only through the overloaded operator,
        // not for Assert.Null.
        Assert.True(inicio == null);
    }

    [Fact]
    public void DiamanteTocadoValeDezESome()
    {
        GameObject modelo = GameObject.Find("GeradorDePlataforma").GetComponent<GeradorDePlataforma>().diamantes;
        // A copy placed at z 1.5, on the ball's first heading.
        GameObject diamante = UnityEngine.Object.Instantiate(modelo, new Vector3(0, 1, 1.5f), Quaternion.identity);
        Rodar("toque", "espera 0.25");
        Assert.True(diamante == null);
        Assert.Equal(11, GerenteScore.instance.score);
        Assert.Equal(1, Linhas("Bola toca som"));
        Assert.Equal(1, Linhas("ParticulaDiamante em (0, 1, 1.5)"));
    }

    [Theory]
    [InlineData(-1)]
    [InlineData(1)]
    [InlineData(1000)]
    public void PontuacaoSalvaEMaiorSoQuandoBatida(int recorde)
    {
        if (recorde >= 0) PlayerPrefs.SetInt("highScore", recorde);
        Pilotar(2);
        // The expected total is 4, plus 10 for each diamond taken, each one marked by a sound.
        Assert.Equal(4 + 10 * Linhas("Bola toca som"), GerenteScore.instance.score);
        EsperarFimDoJogo();
        Assert.Equal(GerenteScore.instance.score, PlayerPrefs.GetInt("score"));
        // With recorde -1 nothing is saved first, so the best must equal the new score.
        Assert.Equal(Math.Max(recorde, GerenteScore.instance.score), PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void FimDoJogoQuandoABolaSaiDoCaminho()
    {
        PlayerPrefs.SetInt("highScore", 1000);
        Rodar("toque");
        EsperarFimDoJogo();
        Vector3 camera = Camera.main.transform.position;
        Rodar("espera 0.1");
        Assert.Equal(new Vector3(0, -25, 0), Velocidade);
        // The camera must stay still once the game is over.
        Assert.Equal(camera, Camera.main.transform.position);
        Assert.True(GerenteUI.instance.gameOverPanel.activeSelf);
        Assert.Equal(GerenteScore.instance.score.ToString(), GerenteUI.instance.score.text);
        Assert.Equal("1000", GerenteUI.instance.highScore2.text);
        Rodar("espera 2.8");
        Assert.NotNull(Bola);
        Rodar("espera 0.2");
        // The ball must be gone between 2.9 and 3.1 seconds after the end.
        Assert.Null(Bola);
    }

    [Fact]
    public void InicioMostraAMaiorPontuacaoSalva()
    {
        PlayerPrefs.SetInt("highScore", 42);
        Rodar("espera 0.05");
        Assert.Equal("Maior Pontuação: 42", GerenteUI.instance.highScore1.text);
    }

    [Fact]
    public void CameraSegueABolaSuavemente()
    {
        Rodar("toque", "espera 0.25");
        // The camera starts at z -6, so it must have moved but stay behind the ball.
        Assert.InRange(Camera.main.transform.position.z + 6, 0.1f, Bola.transform.position.z - 0.1f);
    }

    [Fact]
    public void PausarCongelaEOutroToqueRetoma()
    {
        Rodar("toque", "espera 0.2", "pausar");
        Vector3 parada = Bola.transform.position;
        int score = GerenteScore.instance.score;
        Rodar("espera 1");
        Assert.Equal(parada, Bola.transform.position);
        Assert.Equal(score, GerenteScore.instance.score);
        Rodar("pausar", "espera 0.1");
        Assert.NotEqual(parada, Bola.transform.position);
    }

    [Fact]
    public void ReiniciarMontaACenaDeNovoComUmSoGerenteDeAnuncios()
    {
        UnityAdsManager anuncios = UnityAdsManager.instance;
        GerenteGame antigo = GerenteGame.instance;
        Rodar("toque", "espera 0.5", "reiniciar", "espera 0.05");
        Assert.True(antigo == null && GerenteGame.instance != null);
        Assert.Same(anuncios, Assert.Single(Motor.objetos, o => o.name == "UnityAdsManager").GetComponent<UnityAdsManager>());
        Assert.Equal(new Vector3(0, 1, 0), Bola.transform.position);
    }

    [Fact]
    public void SairTerminaOPrograma()
    {
        float antes = Time.time;
        Console.SetIn(new StringReader("sair\nespera 1\n"));
        Programa.Main();
        // No frame ran, so "espera 1" after "sair" was never read.
        Assert.Equal(antes, Time.time);
    }

    [Fact]
    public void AnuncioACadaDezesseisCargas()
    {
        // No ad may appear in the first 15 loads; the 16th load must show one and reset the
        // counter.
        for (int carga = 1; carga <= 16; carga++)
        {
            Assert.Equal(0, Linhas("Anúncio"));
            Rodar("reiniciar", "espera 0.05");
        }
        Assert.Equal(1, Linhas("Anúncio: rewardedVideo"));
        Assert.Equal(0, PlayerPrefs.GetInt("Adcount"));
    }
}
