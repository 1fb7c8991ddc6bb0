/*
 * Drives the game from console commands: Main loads Cena as scene 0 through Motor and passes each
 * input line to Executar until Motor stops or input ends. Executar turns a command into a pending
 * click, a run of frames at 60 per second or a GerenteUI call, then prints the time and the ball's
 * position. Cena builds the scene and the references its scripts read, with Caixa making each box;
 * boxes made as templates stay out of the scene so the generator can copy them.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// A cena 0 e o player: passa ao jogo os toques e os botões.
public static class Programa
{
    public static void Main()
    {
        Motor.Iniciar(Cena);
        string linha;
        // rodando is checked before reading, so no further line is read once a command has stopped
        // Motor.
        while (Motor.rodando && (linha = Console.ReadLine()) != null)
        {
            Executar(linha);
        }
    }

    public static void Executar(string linha)
    {
        // toque only marks a click for the next frame, while espera runs frames: for example
        // "espera 0.25" parses the text after the 7-character prefix and runs 15 frames.
        if (linha == "toque") Motor.Clicar();
        else if (linha.StartsWith("espera ") && float.TryParse(linha[7..], CultureInfo.InvariantCulture, out float segundos)) Motor.Esperar(segundos);
        else if (linha == "pausar") GerenteUI.instance.Pausar();
        else if (linha == "reiniciar") GerenteUI.instance.Reiniciar();
        else if (linha == "sair") GerenteUI.instance.Sair();
        else
        {
            // Unknown lines print the help and skip the status line.
            Console.WriteLine("Comandos: toque, espera SEGUNDOS, pausar, reiniciar, sair");
            return;
        }
        GameObject bola = GameObject.Find("Bola");
        Console.WriteLine(FormattableString.Invariant($"{Time.time:0.00} s, bola {(bola == null ? "removida" : bola.transform.position)}"));
    }

    public static void Cena()
    {
        new GameObject("UnityAdsManager").AddComponent<UnityAdsManager>();
        new GameObject("GerenteGame").AddComponent<GerenteGame>();
        new GameObject("GerenteScore").AddComponent<GerenteScore>();
        Plataforma(false);
        GeradorDePlataforma gerador = new GameObject("GeradorDePlataforma").AddComponent<GeradorDePlataforma>();
        gerador.plataforma = Plataforma(true);
        gerador.diamantes = Caixa("Diamante", 0, 1, true, true);
        gerador.diamantes.tag = "Diamante";

        // O raio de uma unidade para baixo alcança a plataforma inicial.
        GameObject bola = Caixa("Bola", 1, 1, false, false);
        bola.tag = "Bola";
        bola.AddComponent<Rigidbody>().useGravity = false;
        bola.AddComponent<AudioSource>();
        ControleBola controle = bola.AddComponent<ControleBola>();
        controle.particulaDiamante = new GameObject("ParticulaDiamante", true);
        // velocidade is non-public, so it is set by reflection; if the field is renamed, GetField
        // gives null and SetValue throws.
        typeof(ControleBola).GetField("velocidade", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controle, 5f);

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(-6, 10, -6);
        camera.AddComponent<Camera>();
        CameraSegue segue = camera.AddComponent<CameraSegue>();
        segue.alvo = bola;
        segue.lerpTaxa = 3;

        // These references are assigned after AddComponent has already run Awake, so only Start,
        // on the first frame, can rely on them.
        GerenteUI ui = new GameObject("GerenteUI").AddComponent<GerenteUI>();
        ui.bola = bola;
        ui.zigzagPanel = new GameObject("ZigzagPanel");
        ui.zigzagPanel.AddComponent<Animator>();
        ui.gameOverPanel = new GameObject("GameOverPanel");
        ui.gameOverPanel.SetActive(false);
        ui.textoInicio = new GameObject("TextoInicio");
        ui.score = new GameObject("Score").AddComponent<Text>();
        ui.highScore1 = new GameObject("HighScore1").AddComponent<Text>();
        ui.highScore2 = new GameObject("HighScore2").AddComponent<Text>();
    }

    // Uma plataforma 3 x 1 x 3 na origem, com o CheckPoint num gatilho filho sobre ela.
    static GameObject Plataforma(bool modelo)
    {
        GameObject plataforma = Caixa("Plataforma", 0, 3, false, modelo);
        plataforma.AddComponent<Rigidbody>().isKinematic = true;
        GameObject checkPoint = Caixa("CheckPoint", 1, 3, true, modelo);
        // The parent sits at the origin, so the stored offset (0, 1, 0) is also the world
        // position, and the trigger moves with the platform.
        checkPoint.transform.parent = plataforma.transform;
        checkPoint.AddComponent<CheckPoint>();
        return plataforma;
    }

    static GameObject Caixa(string nome, float altura, float largura, bool gatilho, bool modelo)
    {
        GameObject caixa = new GameObject(nome, modelo);
        caixa.transform.position = new Vector3(0, altura, 0);
        caixa.transform.localScale = new Vector3(largura, 1, largura);
        caixa.AddComponent<Collider>().isTrigger = gatilho;
        return caixa;
    }
}
