/*
 * Runs a shop of camera background colours, where each entry has a price, bought and equipped
 * flags and a hex string that becomes the camera's background. Start loads the saved list, or
 * saves the Inspector list on a first run, indexes it by colorTag and updates each button whose
 * GameObject name equals a tag. setBgColor either equips an owned colour or buys an unowned one
 * against the saved player balance. A purchase then counts the money text down or flashes the
 * no-money panel. Purchases write only the balance, and the colour list is written by SaveColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorController: MonoBehaviour
{
    /// <summary>
    /// One shop entry. colorTag is both the dictionary key and the name of the matching button, and
    /// hex must be an HTML colour string that ColorUtility can parse, such as #RRGGBB.
    /// </summary>
    [System.Serializable]
    public class Colour
    {
        public string colorTag;
        public string hex;
        public bool bought;
        public bool equipped;
        public int price;
    }

    /// <summary>
    /// Built in Start from colorItems and keyed by colorTag, so a duplicate tag makes Add throw.
    /// </summary>
    public Dictionary<string, Colour> colorDictionary;

    public List<Colour> colorItems;

    private int count;

    private int money;
    /// <summary>
    /// Balance before the latest purchase, which WaitForSec counts down toward money.
    /// </summary>
    private int tmp_money;

    public Text moneyText;

    private Camera cam;

    public List<Button> colorButton;


    public GameObject noMoney;

    public AudioSource noMoneySound;

    

    private void Start()
    {
        // A null load is treated as a first run, and the Inspector list becomes the saved one.
        if (SaveSystem.LoadColor() == null)
        {
            SaveSystem.SaveColor(colorItems);
        }
        else
        {
            ColorData tmp_data = SaveSystem.LoadColor();

            colorItems = tmp_data.colorItems;
        }

        //data에 color정보 저장
        colorDictionary = new Dictionary<string, Colour>();

        cam = Camera.main;


        foreach (Colour i in colorItems)
        {
            colorDictionary.Add(i.colorTag, i);

            //버튼 목록에 추가했는데 equip을 true로했다면 equip 표시해주기
            foreach (Button j in colorButton)
            {
                if(j.name == i.colorTag)
                {
                    j.transform.Find("Price").GetComponent<Text>().text = i.price.ToString();

                    if (!i.bought)
                    {
                        j.transform.Find("Price").gameObject.SetActive(true);
                    }

                    if (i.bought)
                    {
                        j.transform.Find("Price").gameObject.SetActive(false);
                    }

                    // Panels are only hidden here; the block below switches on the panel of an
                    // equipped colour.
                    if (!i.equipped)
                    {
                        j.transform.Find("EquippedPanel").gameObject.SetActive(false);
                    }
                }
            }


            //equip중인 것 바로 실행
            if (i.equipped)
            {
                
                foreach (Button j in colorButton)
                {
                    if (j.name == i.colorTag)
                    {
                        j.transform.Find("EquippedPanel").gameObject.SetActive(true);
                    }
                }

                
                Color color;
                // An unparseable hex leaves the background unchanged and logs an error.
                if (ColorUtility.TryParseHtmlString(i.hex, out color))
                {
                    cam.backgroundColor = color;
                }

                else
                {
                    Debug.LogError("Cant change color");
                }
            }
        }

        // Each purchase reads the saved balance again, as the car shop may have spent from it.
        PlayerData data = SaveSystem.LoadPlayer();

        money = data.money;


    }

    /// <summary>
    /// On an unowned key a first call only buys it, because the bought check that equips runs
    /// before the purchase block, so equipping takes a second call. A key that is not in the
    /// dictionary makes the indexer throw.
    /// </summary>
    public void setBgColor(string key)
    {
        if (colorDictionary[key].bought)
        {
            Color color;
            
            //이미 구입했으니 equip으로 설정해주기만 하면됨
            foreach (Colour i in colorItems)
            {
                // Every item is cleared first so that, in the end, only the key's item is
                // equipped.
                i.equipped = false;


                foreach (Button j in colorButton)
                {
                    if (j.name == i.colorTag)
                    {
                        j.transform.Find("EquippedPanel").gameObject.SetActive(false);
                    }
                }

                if (i.colorTag == key)
                {
                    
                    if (ColorUtility.TryParseHtmlString(i.hex, out color))
                    {
                        cam.backgroundColor = color;
                    }

                    else
                    {
                        Debug.LogError("Cant change color");
                    }
                }
            }

            foreach(Button i in colorButton)
            {
                
                if (i.name == colorDictionary[key].colorTag)
                {
                    i.transform.Find("Price").gameObject.SetActive(false);
                    i.transform.Find("EquippedPanel").gameObject.SetActive(true);
                }
            }


            colorDictionary[key].equipped = true;
        }

        if (!colorDictionary[key].bought)
        {
            money = SaveSystem.LoadPlayer().money;
            var price = colorDictionary[key].price;
            // A price equal to the balance is allowed and leaves 0.
            if (price > money)
            {
                StartCoroutine(NoMoney());
            }

            else
            {
                colorDictionary[key].bought = true;

                foreach (Button i in colorButton)
                {
                    if (i.name == colorDictionary[key].colorTag)
                    {
                        i.transform.Find("Price").gameObject.SetActive(false);
                    }
                }


                tmp_money = money;
                money = money - colorDictionary[key].price;

                // A positive price makes the display count down, while a zero price updates the
                // text at once.
                if (tmp_money > money)
                {
                    StartCoroutine(WaitForSec());
                }

                else
                {
                    moneyText.text = money.ToString();
                }

                // The balance is saved at once, so the LoadPlayer call at the start of the next
                // purchase sees it.
                SaveSystem.SavePlayer(money);
            }
            



        }
    }

    /// <summary>
    /// Lowers the shown amount by 50 every 0.01 s of scaled time, then shows the balance. For example,
    /// a price of 500 takes 10 steps.
    /// </summary>
    IEnumerator WaitForSec()
    {
        while (tmp_money > money)
        {
            yield return new WaitForSeconds(0.01f);
            tmp_money = tmp_money - 50;
            moneyText.text = tmp_money.ToString();
        }
        // Steps of 50 can overshoot. With a balance of 500 and a price of 120, money is 380, the
        // loop shows 450, 400 and 350, and then this line shows 380.
        moneyText.text = money.ToString();
    }

    /// <summary>
    /// Plays the sound and shows the no-money panel for two seconds of scaled time.
    /// </summary>
    IEnumerator NoMoney()
    {
        noMoneySound.Play();
        noMoney.SetActive(true);
        yield return new WaitForSeconds(2);
        noMoney.SetActive(false);
    }

    /// <summary>
    /// Writes the whole colour list, including the bought and equipped flags that setBgColor
    /// changed.
    /// </summary>
    public void SaveColor()
    {
        SaveSystem.SaveColor(colorItems);
    }

}
