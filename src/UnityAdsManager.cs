/*
 * Keeps one instance across scene loads and counts game starts in the Adcount preference, showing
 * a rewarded video each time the count has reached 15.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{

    //para garantir que esse gameobject nao vai ser destruido
    public static UnityAdsManager instance;
    void Awake()
    {
        // This runs before the duplicate check, but any later copy is destroyed, so only the first
        // instance stays across loads.
        DontDestroyOnLoad(gameObject);
        
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
      
    }


    public void ShowAds()
    {

        if (PlayerPrefs.HasKey("Adcount"))
        {
            // Counting from a missing key, the first ad comes on the 17th call and then on every
            // 16th, since the count climbs from 0 to 15 before showing and resetting.
            if(PlayerPrefs.GetInt("Adcount") == 15)
            {
                //chama os anuncios se eles tiverem prontos
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show("rewardedVideo");
                }

                // The reset happens even when no video is ready, so a skipped ad waits a full
                // cycle.
                PlayerPrefs.SetInt("Adcount", 0);
                Debug.Log("1" + PlayerPrefs.GetInt("Adcount", 0));
            }


            else
            {
                PlayerPrefs.SetInt("Adcount", PlayerPrefs.GetInt("Adcount") + 1);
                Debug.Log("2" + PlayerPrefs.GetInt("Adcount", 0));
            }
        }

        else
        {
            PlayerPrefs.SetInt("Adcount", 0);
            Debug.Log("3" +PlayerPrefs.GetInt("Adcount", 0));
        }



    }

        
}
