// Stand-in for the Unity engine, which no registry serves: what src/ calls, and Motor, its loop of frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
}

/// <summary>
/// identity here is all zeros, unlike Unity, where it is (0, 0, 0, 1).
/// </summary>
public struct Quaternion { public static Quaternion identity => new Quaternion(); }

public struct Color { public static Color red => new Color(); }

#pragma warning disable CS0660, CS0661
public class Object
{
    internal bool destruido;

    // Um objeto destruído é igual a null, como no motor.
    public static bool operator ==(Object a, Object b) => a is null || a.destruido ? b is null || b.destruido : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    internal virtual void Destruir() => destruido = true;

    // Destrói no fim do quadro em que t segundos se completam.
    public static void Destroy(Object obj, float t = 0) => Motor.chamadas.Add((obj, null, Time.time + t, 0));

    /// <summary>
    /// Only a GameObject is accepted here and a component throws on the cast, whereas Unity also
    /// takes a component and keeps its object.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).mantido = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copia = Copiar(original, null);
        copia.transform.position = position;
        // The rotation is ignored and each copy is printed, whereas Unity applies the rotation and
        // prints nothing.
        Console.WriteLine($"{copia.name} em {position}");
        return copia;
    }

    static GameObject Copiar(GameObject original, Transform pai)
    {
        // The copy keeps the original's name, whereas Unity appends "(Clone)".
        GameObject copia = new GameObject(original.name) { tag = original.tag };
        copia.transform.parent = pai;
        copia.transform.local = original.transform.local;
        copia.transform.localScale = original.transform.localScale;
        foreach (Component c in original.componentes)
        {
            Component nova = (Component)c.MemberwiseClone();
            nova.gameObject = copia;
            copia.componentes.Add(nova);
        }
        foreach (Transform filho in original.transform.filhos) Copiar(filho.gameObject, copia.transform);
        copia.Enviar("Awake");
        return copia;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> componentes = new();
    internal bool mantido;
    readonly bool modelo;

    // Um modelo (prefab) fica fora da cena: sem quadros, física nem Find.
    public GameObject(string name, bool modelo = false)
    {
        this.name = name;
        this.modelo = modelo;
        transform = new Transform { gameObject = this };
        if (!modelo) Motor.objetos.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value)
    {
        // Only this object's flag changes and its children keep running, unlike Unity, where an
        // inactive parent deactivates its children.
        if (value != activeSelf) Console.WriteLine($"{name} {(value ? "aparece" : "some")}");
        activeSelf = value;
    }

    public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        componentes.Add(c);
        if (!modelo && c is MonoBehaviour script) Motor.Enviar(script, "Awake");
        return c;
    }

    internal void Enviar(string metodo, params object[] argumentos) =>
        componentes.OfType<MonoBehaviour>().ToList().ForEach(script => Motor.Enviar(script, metodo, argumentos));

    public static GameObject Find(string name) => Motor.objetos.FirstOrDefault(o => o.name == name && o.activeSelf);

    internal override void Destruir()
    {
        base.Destruir();
        Motor.objetos.Remove(this);
        componentes.ForEach(c => c.destruido = true);
        foreach (Transform filho in transform.filhos) filho.gameObject.Destruir();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() =>
        GetComponent<T>() is T c ? c : transform.parent is null ? default : transform.parent.GetComponentInParent<T>();
}

public class Transform : Component
{
    internal Vector3 local;
    internal readonly List<Transform> filhos = new();
    Transform pai;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;

    // A posição é guardada relativa ao pai, então mover o pai move os filhos.
    public Vector3 position
    {
        get => pai is null ? local : pai.position + local;
        set => local = pai is null ? value : value - pai.position;
    }

    public Transform parent
    {
        get => pai;
        set
        {
            // The stored offset is kept, so the world position shifts with the new parent, whereas
            // Unity's parent setter keeps the world position.
            pai = value;
            pai?.filhos.Add(this);
        }
    }
}

public class MonoBehaviour : Component
{
    internal bool comecou;

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Motor.chamadas.Add((this, methodName, Time.time + time, repeatRate));
    public void CancelInvoke(string methodName) => Motor.chamadas.RemoveAll(c => c.dono == this && c.metodo == methodName);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true, isKinematic;
}

public class Collider : Component { public bool isTrigger; }

public class AudioSource : Component { public void Play() => Console.WriteLine($"{gameObject.name} toca som"); }

public class Animator : Component { public void Play(string stateName) => Console.WriteLine($"{gameObject.name} anima {stateName}"); }

public class Camera : Component { public static Camera main => Motor.Todos<Camera>().FirstOrDefault(); }

public static class Input
{
    internal static bool clique;
    /// <summary>
    /// Only button 0 can ever read as pressed here.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && clique;
}

/// <summary>
/// Each frame lasts exactly timeScale/60 seconds, unlike Unity's measured frame time.
/// </summary>
public static class Time { public static float deltaTime, time, timeScale = 1; }

public static class Random
{
    static readonly System.Random gerador = new();
    public static int Range(int minInclusive, int maxExclusive) => gerador.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing, whereas Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Application { public static void Quit() => Motor.rodando = false; }

// Guardado num arquivo, de uma execução para a outra.
public static class PlayerPrefs
{
    const string arquivo = "PlayerPrefs.txt";

    static Dictionary<string, int> Ler() => File.Exists(arquivo)
        ? File.ReadAllLines(arquivo).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new();

    public static bool HasKey(string key) => Ler().ContainsKey(key);
    public static int GetInt(string key, int defaultValue = 0) => Ler().GetValueOrDefault(key, defaultValue);

    /// <summary>
    /// Each SetInt rewrites the whole file at once, whereas Unity keeps changes in memory until
    /// Save or quit.
    /// </summary>
    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> valores = Ler();
        valores[key] = value;
        File.WriteAllLines(arquivo, valores.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Physics
{
    // Fora a caixa que contém a origem (a da própria bola).
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
        Motor.Todos<Collider>().Any(c => !Contem(c, origin, default) &&
            Enumerable.Range(0, (int)(maxDistance * 20) + 1).Any(i => Contem(c, origin + direction * (i / 20f), default)));

    internal static bool Contem(Collider c, Vector3 centro, Vector3 tamanho)
    {
        Vector3 d = centro - c.transform.position, s = (c.transform.localScale + tamanho) * 0.5f;
        return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
    }
}

// O laço de quadros que roda a cena: Start, física, Update, Invoke, Destroy e LoadScene.
public static class Motor
{
    public static readonly List<GameObject> objetos = new();
    // Invoke e Destroy pendentes; um Destroy não tem método.
    internal static readonly List<(Object dono, string metodo, float quando, float intervalo)> chamadas = new();
    static HashSet<(Collider, Collider)> contatos = new();
    static Action[] cenas;
    internal static int? cenaPedida;
    static bool cliquePedido;
    public static bool rodando;

    public static void Iniciar(params Action[] cenasDoJogo)
    {
        objetos.ForEach(o => o.mantido = false);
        (Time.timeScale, rodando, cenas) = (1, true, cenasDoJogo);
        Carregar(0);
    }

    static void Carregar(int indice)
    {
        objetos.Where(o => !o.mantido).ToList().ForEach(o => o.Destruir());
        contatos.Clear();
        cenas[indice]();
    }

    public static void Clicar() => cliquePedido = true;

    public static void Esperar(float segundos)
    {
        for (int i = 0; i < Math.Round(segundos * 60); i++) Quadro();
    }

    public static void Quadro()
    {
        (Input.clique, cliquePedido) = (cliquePedido, false);
        Time.deltaTime = Time.timeScale / 60;
        Time.time += Time.deltaTime;
        Fisica();
        foreach (MonoBehaviour script in Todos<MonoBehaviour>().ToList())
        {
            if (!script.comecou) Enviar(script, "Start");
            script.comecou = true;
            Enviar(script, "Update");
        }
        foreach (var c in chamadas.Where(c => c.quando <= Time.time).ToList())
        {
            if (!chamadas.Remove(c) || c.dono == null) continue;
            if (c.intervalo > 0) chamadas.Add((c.dono, c.metodo, c.quando + c.intervalo, c.intervalo));
            if (c.metodo == null) c.dono.Destruir();
            else Enviar((MonoBehaviour)c.dono, c.metodo);
        }
        Input.clique = false;
        if (cenaPedida is int indice)
        {
            cenaPedida = null;
            Carregar(indice);
        }
    }

    static void Fisica()
    {
        foreach (Rigidbody corpo in Todos<Rigidbody>().Where(r => !r.isKinematic))
        {
            if (corpo.useGravity) corpo.velocity += Vector3.down * (9.81f * Time.deltaTime);
            corpo.transform.position += corpo.velocity * Time.deltaTime;
        }
        List<Collider> colisores = Todos<Collider>().ToList();
        HashSet<(Collider, Collider)> agora = new();
        foreach (Collider a in colisores)
        {
            Rigidbody corpo = a.GetComponentInParent<Rigidbody>();
            if (corpo == null || corpo.isKinematic) continue;
            // Only triggers are checked, and solid colliders never stop a body here, unlike
            // Unity's physics.
            foreach (Collider gatilho in colisores.Where(b => b.isTrigger && Physics.Contem(b, a.transform.position, a.transform.localScale)))
                if (gatilho.GetComponentInParent<Rigidbody>() != corpo) agora.Add((a, gatilho));
        }
        foreach (var (a, b) in agora.Except(contatos).ToList()) Tocar("OnTriggerEnter", a, b);
        foreach (var (a, b) in contatos.Except(agora).ToList()) Tocar("OnTriggerExit", a, b);
        contatos = agora;
    }

    // A mensagem vai aos scripts dos dois objetos, cada um com o colisor do outro.
    static void Tocar(string mensagem, Collider a, Collider b)
    {
        a.gameObject.Enviar(mensagem, b);
        b.gameObject.Enviar(mensagem, a);
    }

    internal static IEnumerable<T> Todos<T>() => objetos.Where(o => o.activeSelf).SelectMany(o => o.componentes.OfType<T>());

    internal static void Enviar(MonoBehaviour alvo, string metodo, params object[] argumentos) =>
        alvo.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(alvo, argumentos);
}
