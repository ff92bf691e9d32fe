/*
 * Shows how many of each product the two pick-up counts can buy, and redeems one product through a
 * request made by GameState. OnEnable copies the counts from GameState, writes them to the labels
 * and refreshes each product's indicator. A GetProduct handler selects the product and, if the
 * matching count covers its price, posts a redeem message. SendRequest then deducts the price
 * before awaiting GameState.getProduct, and refunds it when the status is one of the three error
 * codes. Every change to the counts refreshes the products and labels and saves the counts back to
 * GameState.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RedeemProducts : MonoBehaviour
{
	public UILabel pickupWhite;
	public UILabel pickupBrown;
	
	private string White = "White";
	private string Brown = "Brown";
	
	private string currentPickUp;
	/// <summary>
	/// Working copies of the two counts. Products 0 to 2 and items whose type label is SMS use the
	/// brown count; products 3 to 5 and MB items use the white count.
	/// </summary>
	private int pickupWhiteValue;
	private int pickupBrownValue;
	
	/// <summary>
	/// Needs at least six entries, because the purchase and refund code reads products[0] to
	/// products[5]. Each entry needs children named type, value and value0 to value4.
	/// </summary>
	public Transform[] products;
	
	/// <summary>
	/// Set by the GetProduct handlers and read by SendRequest, RequestSuccess and RequestUnSuccess;
	/// it stays null until a handler runs.
	/// </summary>
	private Transform currentProduct;
	/// <summary>
	/// Multiplier on the pick-up count in updateProduct's indicator formula.
	/// </summary>
	private int amount = 4;
	
	//variables for request product
	private string phoneNumber = "05550000000";
	private string productID = "001";
	private string timeStamp = "2014-03-12";
	private string controlCode = "CONTROL_CODE_PLACEHOLDER";
	private string projectVersion = "1.0.0.0";
	
	/// <summary>
	/// Passed with message to GameState.GenerateHash to produce controlCode.
	/// </summary>
	private string key = "HASH_KEY_PLACEHOLDER";
	
	private string message = String.Empty;
	
	
	//result states
	private int SUCCESS_STATE;
	private int ERROR1_STATE = 1;
	private int ERROR2_STATE = 2;
	private int ERROR3_STATE = 3;
	
	//current state
	private int CURRENT_STATE;
	
	public void Start () {
		// Registers for notifications whose names match the public methods below.
		NotificationCenter.DefaultCenter().AddObserver(this,"GetProduct0001");
		NotificationCenter.DefaultCenter().AddObserver(this,"GetProduct0002");
		NotificationCenter.DefaultCenter().AddObserver(this,"GetProduct0003");
		NotificationCenter.DefaultCenter().AddObserver(this,"GetProduct0004");
		NotificationCenter.DefaultCenter().AddObserver(this,"GetProduct0005");
		NotificationCenter.DefaultCenter().AddObserver(this,"GetProduct0006");
		
		NotificationCenter.DefaultCenter().AddObserver(this,"SendRequest");
	}
	
	public void OnEnable(){
		
		//set the pick-ups data
		LoadPickUpData();
		// Labels must be written after LoadPickUpData, or they would show the previous counts.
		UpdatePickUpData();
		
		//update products
		UpdateProducts();
	}
	
	public void UpdateProducts(){
			int i;
			for(i=0;i < products.Length;i++)
			updateProduct(products[i]);
			
	}
	
	/// <summary>
	/// Shows exactly one child, value0 to value4, chosen from how many times the scaled count
	/// covers the price. Any n of 4 or more shows value4, and a negative n shows none.
	/// </summary>
	private void updateProduct(Transform current){
	
		int currentPickUpValue = 0;
		// A type label other than SMS or MB leaves the count at 0, so n is 0 and value0 is shown.
		if(current.FindChild("type").GetComponent<UILabel>().text =="SMS")
				currentPickUpValue = pickupBrownValue;
		else if(current.FindChild("type").GetComponent<UILabel>().text =="MB")
			currentPickUpValue =pickupWhiteValue;
			
		int valueProduct = int.Parse(current.FindChild("value").GetComponent<UILabel>().text);
		// Integer division, for example brown 30, amount 4 and price 40 give 120 / 40 = 3, so only
		// value3 stays active.
		int n = (currentPickUpValue*amount)/valueProduct;
		
		for(int i=0;i < 5; i++){
			if(i == n)
				current.FindChild("value"+i).gameObject.active=true;
			else
				current.FindChild("value"+i).gameObject.active=false;
				
			// For n above 4, no index matches, so this line switches value4 back on each pass. For
			// n of 4 or less, the pass where i equals n clears it again unless n is 4.
			if( n > i)
				current.FindChild("value4").gameObject.active=true;
		}
		
	}
	
	/// <summary>
	/// Requires currentProduct to be set by a GetProduct handler first. The fields are filled
	/// before GenerateMessage, and the message is built before GenerateHash, because the hash reads
	/// the message field.
	/// </summary>
	public IEnumerator SendRequest(){
	
	phoneNumber = GameState.GetInstance().phoneNumber;
	
	//get the value product
	productID = currentProduct.name;
	timeStamp = DateTime.Now.ToString ("yyyy-MM-dd"); 
	projectVersion = GameState.GetInstance().projectVersion;
	
	message= GenerateMessage();
	controlCode = GenerateHash();
	
	// Deducts the price before the request finishes, and the error branches below refund it. Any
	// status other than the four listed posts nothing and keeps the deduction.
	RequestSuccess();
	yield return StartCoroutine(GameState.GetInstance().getProduct(phoneNumber,productID,timeStamp,controlCode));
	
	// Read only after the getProduct coroutine has finished.
	string result = GameState.GetInstance().status;
		
		if(result=="SUCCESS")//request successful
		  {
				NotificationCenter.DefaultCenter().PostNotification(this, "SuccessMessage");
		   }
		else if(result=="ERROR01")
		   {
				NotificationCenter.DefaultCenter().PostNotification(this, "Error01Message");
				RequestUnSuccess();
		   }
		else if(result=="ERROR02")
		   {
				NotificationCenter.DefaultCenter().PostNotification(this, "Error02Message");
				RequestUnSuccess();
		   }
		else if(result=="ERROR03")
		   {
				NotificationCenter.DefaultCenter().PostNotification(this, "Error03Message");
				RequestUnSuccess();
		   }
	}
	
	
	private string GenerateMessage(){
		// Joins the phone number, product id and date with '+'; this is the text that gets hashed.
		return phoneNumber+"+"+productID+"+"+timeStamp;
	}
	
	//when request product is successful
	public void RequestSuccess(){	
		
		//subtracting value from pick-ups
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		// Chooses the count by the product's index in the array, not by its type label.
		if(currentProduct == products[0] || currentProduct == products[1] || currentProduct == products[2])
			pickupBrownValue -=valueProduct;
		else if(currentProduct == products[3] || currentProduct == products[4] || currentProduct == products[5])
			pickupWhiteValue -=valueProduct;
			
		//update products because the pick-ups value has been change
		UpdateProducts();
		
		//update pick-ups data
		UpdatePickUpData();
		
		//save pick-ups data	
		savePickupsData();
		
	}
	public void RequestUnSuccess(){		
		
		//adding value from pick-ups
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		// Mirrors RequestSuccess with addition, undoing its deduction on the same count.
		if(currentProduct == products[0] || currentProduct == products[1] || currentProduct == products[2])
			pickupBrownValue +=valueProduct;
		else if(currentProduct == products[3] || currentProduct == products[4] || currentProduct == products[5])
			pickupWhiteValue +=valueProduct;
			
		//update products because the pick-ups value has been change
		UpdateProducts();
		
		//update pick-ups data
		UpdatePickUpData();
		
		//save pick-ups data	
		savePickupsData();
	}
	
	/// <summary>
	/// The local counts are copied to GameState before saving, because savePickUps persists
	/// GameState's values.
	/// </summary>
	public void savePickupsData(){
		GameState.GetInstance().BasePickUpWhite = pickupWhiteValue;
		GameState.GetInstance().BasePickUpBrown = pickupBrownValue;
		GameState.GetInstance().savePickUps();
		
	}
	
	private string GenerateHash(){
		return GameState.GetInstance().GenerateHash(message,key);
	}
	
	
	/// <summary>
	/// Sets currentProduct even when the count is too low. In that case only the redeem message is
	/// skipped.
	/// </summary>
	public void GetProduct0001(){
		currentProduct =products[0];
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		
		if(pickupBrownValue >=valueProduct){
			Debug.Log("get product 1");
			GameState.GetInstance().productType = "10 SMS";
			//if yes, notify reedem message
			NotificationCenter.DefaultCenter().PostNotification(this, "ReedemMessage");
		}
	}
	
	public void GetProduct0002(){
		currentProduct =products[1];
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		
		if(pickupBrownValue >=valueProduct){
			Debug.Log("get product 2");
			GameState.GetInstance().productType = "25 SMS";
			//if yes, notify reedem message
			NotificationCenter.DefaultCenter().PostNotification(this, "ReedemMessage");
		}
	}
	
	
	public void GetProduct0003(){
		currentProduct =products[2];
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		
		if(pickupBrownValue >=valueProduct){
			Debug.Log("get product 3");
			GameState.GetInstance().productType = "50 SMS";
			//if yes, notify reedem message
			NotificationCenter.DefaultCenter().PostNotification(this, "ReedemMessage");
		}
	}
	
	public void GetProduct0004(){
		currentProduct =products[3];
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		
		if(pickupWhiteValue >=valueProduct){
			Debug.Log("get product 4");
			GameState.GetInstance().productType = "10 MB";
			//if yes, notify reedem message
			NotificationCenter.DefaultCenter().PostNotification(this, "ReedemMessage");
		}
	}
	
	public void GetProduct0005(){
		currentProduct =products[4];
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		
		if(pickupWhiteValue >=valueProduct){
			Debug.Log("get product 5");
			GameState.GetInstance().productType = "25 MB";
			//if yes, notify reedem message
			NotificationCenter.DefaultCenter().PostNotification(this, "ReedemMessage");
		}
	}
	
	public void GetProduct0006(){
		currentProduct =products[5];
		int valueProduct = int.Parse(currentProduct.FindChild("value").GetComponent<UILabel>().text);
		
		if(pickupWhiteValue >=valueProduct){
			Debug.Log("get product 6");
			GameState.GetInstance().productType = "50 MB";
			//if yes, notify reedem message
			NotificationCenter.DefaultCenter().PostNotification(this, "ReedemMessage");
		}	
	}
	//load my pick-ups
	public void LoadPickUpData(){
		// Overwrites the working counts, dropping any change not yet saved through
		// savePickupsData.
		pickupWhiteValue = GameState.GetInstance().BasePickUpWhite;
		pickupBrownValue = GameState.GetInstance().BasePickUpBrown;
	}
	
	//update
	public void UpdatePickUpData(){
		pickupWhite.text =  pickupWhiteValue.ToString();
		pickupBrown.text = pickupBrownValue.ToString();
	}
	public void Update () {
	}
}
