using UnityEngine;



/// <summary>
/// this script is added to a prefab on the first enterd location on menu
/// 
/// </summary>
public class branding_script: MonoBehaviour {
	
	
	public static branding_script Instance;
	
	
	//more games implementation
	public string More_Games_Link = "";
	
	// Use this for initialization
	void Start () {
		
		Instance = this;
		
		// Kept across scene loads so Instance stays valid after leaving the menu.
		DontDestroyOnLoad(this.gameObject);
		
		
		
	}
	
	
	//call more games link
	public void call_more_games(){
		Application.OpenURL (More_Games_Link);
	}
	
	//functions that we call from our buttons used as examples to open game shop pages !
	
	public void buy_pack1(){
	}
	
	public void buy_pack2(){
	}
	
	public void buy_pack3(){
	}
	
	public void buy_pack4(){
	}
	
	public void buy_pack5(){
	}
	
	public void buy_special_pack1(){
	}
	
	public void buy_special_pack2(){
	}
	
	
	
	
}
