/*
 * Keeps the camera trailing a target at the offset measured in Start, easing toward that point
 * each frame until fimDoJogo is set, which freezes it in place.
 */
using UnityEngine;

public class CameraSegue : MonoBehaviour
{
    public GameObject alvo;

    private Vector3 distancia;

    public float lerpTaxa;

    public bool fimDoJogo;

    void Start()
    {
        distancia = alvo.transform.position - transform.position;
        fimDoJogo = false;
    }

    void Update()
    {
        if(!fimDoJogo)
        {
            Seguir();
        }
    }

    void Seguir()
    {
        Vector3 posicaoAtual = transform.position;

        Vector3 novaPosicao = alvo.transform.position - distancia;

        // The blend fraction is lerpTaxa times frame time: with lerpTaxa 5 and a 0.02 s frame, the
        // camera covers a tenth of the remaining gap.
        posicaoAtual = Vector3.Lerp(posicaoAtual, novaPosicao, lerpTaxa * Time.deltaTime);

        transform.position = posicaoAtual;
    }

}
