// Stand-in for Unity's UI, scene loading and Unity Ads, which no registry serves (see UnityEngine.cs).
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string valor = "";
        public string text { get => valor; set { if (value != valor) Console.WriteLine($"{gameObject.name}: {value}"); valor = value; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // A cena é carregada no fim do quadro.
        public static void LoadScene(int sceneBuildIndex) => Motor.cenaPedida = sceneBuildIndex;
    }
}

namespace UnityEngine.Advertisements
{
    // Sempre há um anúncio pronto; mostrá-lo é escrever o nome do posicionamento.
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Console.WriteLine($"Anúncio: {placementId}");
    }
}
