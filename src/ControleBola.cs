/*
 * Drives the ball: the first click sets it moving along x and starts the game, later clicks swap
 * its velocity between the x and z axes, and a downward raycast ends the game once no ground lies
 * within one unit below.
 */
using UnityEngine;

public class ControleBola : MonoBehaviour
{
    public AudioSource somDiamante;
    public GameObject particulaDiamante;
    
    [SerializeField]
    private float velocidade;

    private bool iniciado;
    private bool fimDoJogo;

    private Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Start()
    {

        iniciado = false;
        fimDoJogo = false;

        somDiamante = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!iniciado)
        {
            if (Input.GetMouseButtonDown(0))
            {
                rb.velocity = new Vector3(velocidade, 0, 0);
                iniciado = true;
                GerenteGame.instance.IniciarJogo();
            }
        }

            Debug.DrawRay(transform.position, Vector3.down, Color.red);
            // This check runs every frame, even before the first click, so the ball must begin
            // over ground; fimDoJogo keeps the end sequence from running twice.
            if (!fimDoJogo && !Physics.Raycast(transform.position, Vector3.down, 1))
            {
                fimDoJogo = true;
                rb.velocity = new Vector3(0, -25, 0);
                Camera.main.GetComponent<CameraSegue>().fimDoJogo = true;
                GerenteGame.instance.FimDoJogo();
             }



        // On the starting frame the same click is seen here too, so with a positive velocidade
        // MudarDirecao turns the new x velocity straight to z.
        if (Input.GetMouseButtonDown(0) && !fimDoJogo)
        {
            MudarDirecao();
        }
    }


    void MudarDirecao()
    {
        Vector3 dirAtual = rb.velocity;

        // Only a positive z or x velocity gets swapped; if neither is positive, as with velocidade
        // at zero, the velocity stays as it is.
        if (dirAtual.z > 0)
        {
            rb.velocity = new Vector3(velocidade,
                                     0,
                                    0);
        }

        else if (rb.velocity.x > 0)
        {
            rb.velocity = new Vector3(0,
                0,
                velocidade);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Diamante")
        {
            GameObject part = Instantiate (particulaDiamante,col.gameObject.transform.position, Quaternion.identity);
            Destroy(col.gameObject);
            Destroy(part, 1);
            // Each diamond adds 10 directly to the score field, on top of the timed points.
            GerenteScore.instance.score = GerenteScore.instance.score + 10;
            
            somDiamante.Play();
        }
    }

    
        
}
