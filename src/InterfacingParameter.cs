using UnityEngine;


/// <summary>
/// 	連線參數 
/// </summary>
public class InterfacingParameter  {
	
	/// <summary>
	/// The _dns.
	/// </summary>
 	private string _dns = "http://game.example/";
	
	
	/// <summary>
	/// Gets or sets the dns.
	/// </summary>
	/// <value>The dns.</value>
	public string dns{
		get{return _dns;}
		set{_dns=value;}
	}
}
