using UnityEngine;
using UnityEngine.UI;

//----------------------------------------
//for create shop of theme
[System.Serializable]
public class paint{
public GameObject @lock;
public GameObject buy;
public string price;
public string name;
public GameObject select;
public string article;
public Sprite imageItem;
public string filename;
public Texture texture;
}
//------------------------------



//theme shop
[System.Serializable]
public class UICustomPaint : MonoBehaviour{
public PartNavigation part;
public GameObject itemPrefab;
public paint[] items;

public Swype swype;
public int selectNow;


public int visibleItemInRaw;



// Use this for initialization
public virtual void Start () {
   createShop();

}//end

// Update is called once per frame
public virtual void Update () {

 



}// end

//buy and select
public virtual void itemClick (string command) {
 // The command is "BUY_n" or "SELECT_n" style text, where n indexes items.
 string[] comm = command.Split("_"[0]);
 items[int.Parse(comm[1])].select.SetActive(true);
 // Turns off the previous highlight unless the same item was clicked again.
 if(int.Parse(comm[1]) != selectNow) items[selectNow].select.SetActive(false);
 Debug.Log(selectNow);
 if(comm[0] == "BUY")
	if(Player.buyItemByGold(int.Parse(items[int.Parse(comm[1])].price)))
	{ 
	  Player.bArticle.Add(items[int.Parse(comm[1])].article);
	  items[int.Parse(comm[1])].@lock.SetActive(false);
	  showTexture(int.Parse(comm[1]));
	  Server.updateValue("articles",Player.getStringBArticle());
	  // Spending 0 cash is called here after the purchase goes through.
	  Player.buyItemByCash(0);

	}//end if
	
	// Owned items get their texture applied, including one just bought.
	if(Player.checkBArticle (items[int.Parse(comm[1])].article))
	{
	showTexture(int.Parse(comm[1]));
	}//end if

	selectNow = int.Parse(comm[1]);
}//end change menu

//show texture
private void showTexture(int num){
  // Sets the texture on the current part of the current bike and resets the tint to white so the
  // texture shows unaltered.
  part.bikes[part.numBike].parts[part.NumberOfPart].material.mainTexture = items[num].texture;
  part.bikes[part.numBike].parts[part.NumberOfPart].material.color = Color.white;
  part.bikes[part.numBike].parts[part.NumberOfPart].textureFilename =  items[num].filename;
  part.saveColor();
}//end show texture

//Создание меню
private void createShop () {
//получаем размер префаба
 float widthItem = itemPrefab.GetComponent<RectTransform>().rect.width;
 //вычисляем размер отступа
 float widhtBack = GetComponent<RectTransform>().rect.width/Mathf.Floor(GetComponent<RectTransform>().rect.width/widthItem)-widthItem;
 for(int i = 0; i < items.Length; i++)
  {
  //заносим в префаб нужные фигурки
  GameObject itemObject = Instantiate (itemPrefab);
  itemObject.transform.SetParent(transform,true);
  itemObject.GetComponent<RectTransform>().localScale =  new Vector3(0.95f,0.95f,0.95f);
  //размещаем по определённым координатам
  itemObject.GetComponent<RectTransform>().anchoredPosition =  new Vector2 ((widthItem+widhtBack-1)*i+65,0);
  itemObject.transform.GetComponent<ItemButton>().num = i;
  itemObject.transform.Find("title").GetComponent<Text>().text = items[i].name;
  itemObject.transform.Find("bg").GetComponent<Image>().sprite = items[i].imageItem;
  itemObject.transform.Find("lock/buy/price").GetComponent<Text>().text = items[i].price;
  //Включаем элементы в общий список
  items[i].select = itemObject.transform.Find("active").gameObject;
  items[i].@lock = itemObject.transform.Find("lock").gameObject;
	
  // An item the player already owns starts unlocked.
  if(Player.checkBArticle(items[i].article))
  {
   items[i].@lock.SetActive(false);
  }//end if

  //Задаём размеры панели в которой хранится список
  RectTransform rect = (RectTransform)gameObject.GetComponent(typeof(RectTransform));
   ((RectTransform)gameObject.transform.parent.GetComponent(typeof(RectTransform))).sizeDelta = new Vector2(60+100*visibleItemInRaw,86.16f);


   //Если кол-во объектов больше количества видимых объектов в панели 
    if(items.Length > visibleItemInRaw)
    {
      //Задаём длинну панели в которой хранится список
      rect.sizeDelta = new Vector2(110*items.Length ,74);
      //задаём панели координаты по оси Х
      GetComponent<RectTransform>().anchoredPosition = new Vector2(55*items.Length-5,45);
      }else
      {
	//Если кол-во объектов меньше или равно кол-ву видимых объектов в панели то отключаем скроллинг
	ScrollRect scrollRect =  (ScrollRect)gameObject.transform.parent.parent.GetComponent(typeof(ScrollRect));
	// There is nothing to scroll when every item fits in view.
	scrollRect.enabled = false;

      }//end else
     
    
  }//end for
   
   
}//end create shop

}//end uithemeshop
