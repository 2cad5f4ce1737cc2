/*
 * Drives the car shop. It restores money and item states from save data, syncs each button's price
 * and equipped marker, and keeps one model of the equipped car in the scene. Buttons are matched
 * to items by GameObject name equal to itemTag, and each needs children named "Price" and
 * "EquippedPanel". GetShopItem either equips an owned car or tries to buy it. Money is saved on
 * each purchase, while item flags reach disk only through SaveShop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    [System.Serializable]
    public class Shop
    {
        public string itemTag;
        public bool bought;
        public bool equipped;
        public int price;

    }

    //Shop List
    public Dictionary<string, Shop> shopDictionary;
    /// <summary>
    /// Inspector defaults, replaced by the saved list once one exists.
    /// </summary>
    public List<Shop> shopItems;
    int count;

    /// <summary>
    /// The single lobby model for the equipped car, destroyed and replaced on each equip.
    /// </summary>
    GameObject gameObj;

    int money;
    /// <summary>
    /// Starting value for the count-down animation in WaitForSec.
    /// </summary>
    int tmp_money;

    //Text
    public Text moneyText;
    public GameObject noMoney;

    public List<Button> shopButton;
    public AudioSource noMoneySound;

    void Start()
    {
        // Writes a zero balance on first run so that the LoadPlayer call at the end of Start finds
        // a file.
        if (SaveSystem.LoadPlayer() == null)
        {
            SaveSystem.SavePlayer(0);
        }

        if (SaveSystem.LoadShop() == null)
        {
            SaveSystem.SaveShop(shopItems);
        }
        else
        {
            ShopData data = SaveSystem.LoadShop();
            shopItems = data.shopItems;
        }

        shopDictionary = new Dictionary<string, Shop>();

        foreach (Shop car in shopItems)
        {
            // Throws if two items share an itemTag.
            shopDictionary.Add(car.itemTag, car);

            foreach (Button button in shopButton)
            {
                
                if (button.name == car.itemTag)
                {
                    
                    button.transform.Find("Price").GetComponent<Text>().text = car.price.ToString();
                    
                    if (!car.bought)
                    {
                        button.transform.Find("Price").gameObject.SetActive(true);
                    }
                    if (car.bought)
                    {
                        button.transform.Find("Price").gameObject.SetActive(false);
                    }
                    
                    if(!car.equipped)
                    {
                        button.transform.Find("EquippedPanel").gameObject.SetActive(false);
                    }
                }
            }

            // If several items are saved as equipped, a model is created for each, but gameObj
            // keeps only the last one.
            if (car.equipped)
            {
                foreach (Button button in shopButton)
                {
                    if (button.name == car.itemTag)
                    {
                        button.transform.Find("EquippedPanel").gameObject.SetActive(true);
                    }
                }
                // The Resources path is built from the tag: for example, tag "Car1" loads
                // "Prefabs/Cars/Car1(Model)".
                gameObj = Instantiate(Resources.Load("Prefabs/Cars/" + car.itemTag + "(Model)")) as GameObject;
                gameObj.name = "LobbyAnimation";
                gameObj.SetActive(true);
            }
        }

        PlayerData data1 = SaveSystem.LoadPlayer();
        money = data1.money;
    }

    /// <summary>
    /// An unknown key throws KeyNotFoundException. The bought check runs before the purchase block,
    /// so a successful purchase does not equip the car in the same call; a second call equips it.
    /// </summary>
    public void GetShopItem(string key)
    {

        if (shopDictionary[key].bought)
        {
            // Clears every equipped flag and marker first, so that only the chosen item ends up
            // equipped.
            foreach (Shop i in shopItems)
            {
                i.equipped = false;
                foreach (Button button in shopButton)
                {
                    if (button.name == i.itemTag)
                    {
                        button.transform.Find("EquippedPanel").gameObject.SetActive(false);
                    }
                }
            }
            foreach (Button button in shopButton)
            {
                if (button.name == shopDictionary[key].itemTag)
                {
                    button.transform.Find("Price").gameObject.SetActive(false);
                    button.transform.Find("EquippedPanel").gameObject.SetActive(true);
                }
            }
            shopDictionary[key].equipped = true;

            if (gameObj != null)
            {
                Destroy(gameObj);
            }

            gameObj = Instantiate(Resources.Load("Prefabs/Cars/" + key + "(Model)")) as GameObject;
            gameObj.name = "LobbyAnimation";
            // Created hidden; ActiveAnimation shows it.
            gameObj.SetActive(false);
        }

        if (!shopDictionary[key].bought)
        {
            // Rereads the saved balance, so the value on disk decides whether the car can be
            // afforded.
            money = SaveSystem.LoadPlayer().money;

            if (shopDictionary[key].price > money)
            {

                StartCoroutine(NoMoney());
                
            }
            else
            {
                shopDictionary[key].bought = true;
                foreach (Button button in shopButton)
                {
                    if (button.name == shopDictionary[key].itemTag)
                    {
                        button.transform.Find("Price").gameObject.SetActive(false);
                    }
                }
                // Example: a balance of 880 and a price of 300 give tmp_money 880 and money 580,
                // and WaitForSec then shows 830, 780 and so on down to 580.
                tmp_money = money;
                money = money - shopDictionary[key].price;

                // False only for a price of zero or less, where there is nothing to animate.
                if (tmp_money > money)
                {
                    StartCoroutine(WaitForSec());
                }
                else
                {
                    moneyText.text = money.ToString();
                }

                // Only the balance is saved here; the new bought flag reaches disk when SaveShop
                // is called.
                SaveSystem.SavePlayer(money);
            }
        }


        
      
    }

    /// <summary>
    /// Counts the displayed money down by 50 per step. If the price is not a multiple of 50, the
    /// last step undershoots: going from 880 to 760 shows 830, 780 and 730, then the final line
    /// corrects it to 760.
    /// </summary>
    IEnumerator WaitForSec()
    {
        while (tmp_money > money)
        {
            yield return new WaitForSeconds(.01f);
            tmp_money = tmp_money - 50;
            moneyText.text = tmp_money.ToString();

        }
        moneyText.text = money.ToString();
    }

    /// <summary>
    /// Plays the warning sound and shows the no-money panel for two seconds.
    /// </summary>
    IEnumerator NoMoney()
    {
        noMoneySound.Play();
        noMoney.SetActive(true);
        yield return new WaitForSeconds(2);
        noMoney.SetActive(false);
    }

    /// <summary>
    /// Throws while no car has been equipped, because gameObj is then null.
    /// </summary>
    public void ActiveAnimation()
    {
        gameObj.SetActive(true);
    }

    public void DeactiveAnimation()
    {
        gameObj.SetActive(false);
    }

    /// <summary>
    /// Persists the current bought and equipped flags of shopItems to data2.dat.
    /// </summary>
    public void SaveShop()
    {
        SaveSystem.SaveShop(shopItems);
    }

}
