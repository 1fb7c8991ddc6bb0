/*
 * Lays out a path of platforms by stepping a cursor one platform width along +x or +z at random,
 * with a diamond on about one platform in four; Start builds 20 at once, then
 * IniciarGeradorPlataforma adds one every 0.2 s until GerenteGame reports game over.
 */
using UnityEngine;

public class GeradorDePlataforma : MonoBehaviour
{
    public GameObject diamantes;
    public GameObject plataforma;
    public bool fimDoJogo;
    
    private Vector3 proxPosicao;

    private float tamanho;
    // Start is called before the first frame update
    void Start()
    {
        proxPosicao = plataforma.transform.position;

        // The x scale is the step length on both axes, including moves along z.
        tamanho = plataforma.transform.localScale.x;

        for (int i = 0; i < 20; i++)
        {
            
            GerarPlataforma();
        }
    }

    public void IniciarGeradorPlataforma()
    {
        InvokeRepeating("GerarPlataforma", 0.1f, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (GerenteGame.instance.gameOver)
        {
            CancelInvoke("GerarPlataforma");
        }

      
    }

    void GerarPlataforma()
    {
        // The integer Range excludes 6, so 0 to 2 picks x and 3 to 5 picks z, each half the time.
        int rand = Random.Range(0, 6);
        if (rand < 3)
        {
            GerarX();
        }
        else if(rand >= 3) 
        {
            GerarZ();
        }


    }


    void GerarX()
    {
        Vector3 pos = proxPosicao;
        pos.x += tamanho ;
        proxPosicao = pos;

        Instantiate(plataforma, pos, Quaternion.identity );


        int rand = Random.Range(0, 4);

        // Random.Range(0, 4) gives 0 to 3 and only 0 passes, a one-in-four chance of a diamond one
        // unit above the platform.
        if (rand < 1 )
        {
            Instantiate(diamantes,
                        new Vector3(pos.x, pos.y + 1 , pos.z),
                        diamantes.transform.rotation);
        }

    }

    void GerarZ()
    {
        Vector3 pos = proxPosicao;
        pos.z += tamanho ;
        proxPosicao = pos;

        Instantiate(plataforma, pos, Quaternion.identity );

        int rand = Random.Range(0, 4);
        
        if (rand < 1 )
        {
            Instantiate(diamantes, 
                        new Vector3 (pos.x, pos.y +1, pos.z),
                        diamantes.transform.rotation);
        }
        
    }
}
