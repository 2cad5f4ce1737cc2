/*
 * Sets up a scene from saved data and tracks what a run earns. In the scene named SampleScene,
 * Awake spawns the equipped car prefab, applies the equipped background colour and shows the
 * tutorial panel until it has been dismissed. In every scene, Awake also applies the saved sound
 * setting. Start then stops time while that panel is visible. escapedInstance counts the current
 * run's earnings, and the save methods add it to the stored balance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int escapedInstance;
    public int money;

    public Text moneyText;

    private List<ShopController.Shop> shopItems;

    private List<ColorController.Colour> colorItems;


    private GameObject gameObj;
    private Color color;

    private Camera cam;

    private bool sound;

    public Button soundbtn;

    private bool clicked;
    public GameObject TutorialPanel;

    private void Awake()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            ShopData shopData = SaveSystem.LoadShop();

            shopItems = shopData.shopItems;

            foreach (ShopController.Shop i in shopItems)
            {
                if (i.equipped)
                {
                    // The prefab path is Prefabs/Cars/ plus the item tag, and the instance is
                    // renamed to the tag. If several items are equipped, each one is spawned and
                    // gameObj keeps the last.
                    gameObj = Instantiate(Resources.Load("Prefabs/Cars/" + i.itemTag)) as GameObject;
                    gameObj.name = i.itemTag;
                }

            }

            //Load Color
            ColorData tmp_data = SaveSystem.LoadColor();

            colorItems = tmp_data.colorItems;

            cam = Camera.main;

            foreach (ColorController.Colour item in colorItems)
            {

                if (item.equipped)
                {
                    if (ColorUtility.TryParseHtmlString(item.hex, out color))
                    {
                        cam.backgroundColor = color;
                    }

                    else
                    {
                        Debug.LogError("Cant change color");
                    }
                }
            }

            // On a first run the flag is saved as false, and the panel keeps its scene state.
            if (SaveSystem.LoadToggle() == null)
            {
                SaveSystem.SaveToggle(false);
            }

            else
            {
                TutorialData data = SaveSystem.LoadToggle();
                clicked = data.clicked;
                
                if (!clicked)
                {
                    TutorialPanel.SetActive(true);
                }

                else
                {
                    TutorialPanel.SetActive(false);
                }
            }

            
        }

        if (SaveSystem.LoadSound() == null)
        {
            SaveSystem.SaveSound(false);
        }

        else
        {
            SoundData data = SaveSystem.LoadSound();
            sound = data.sound;


            // A true flag pauses all audio, so it means muted. Child 0 of the button is shown only
            // while sound plays.
            AudioListener.pause = sound;

            soundbtn.transform.GetChild(0).gameObject.SetActive(!sound);
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        escapedInstance = 0;

        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            // Awake has already set the panel's state, so a visible tutorial starts with time
            // stopped.
            if (TutorialPanel.activeInHierarchy)
            {
                Time.timeScale = 0f;
            }

            else
            {
                Time.timeScale = 1;
            }
        }

        else
        {
            Time.timeScale = 1;
        }

    }

    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void LoadMoneyInLobby()
    {
        PlayerData data = SaveSystem.LoadPlayer();
        money = data.money;
        moneyText.text = money.ToString();
    }

    public void SaveMoneyInGame()
    {
        PlayerData data = SaveSystem.LoadPlayer();
        // For example, 300 earned in the run, with 1000 saved and money at 0, stores 1300.
        money = money + escapedInstance + data.money;
        SaveSystem.SavePlayer(money);
    }

    public void SaveDoubleMoneyInGame()
    {
        PlayerData data = SaveSystem.LoadPlayer();
        // Earnings count twice, so 300 earned, with 1000 saved and money at 0, stores 1600.
        money = money + (escapedInstance * 2) + data.money;
        SaveSystem.SavePlayer(money);
    }
    


}
