/*
 * Holds the goods data as sheets of rows with ID, name, price and reve; ShopManager reads only the
 * first sheet.
 */
using System.Collections.Generic;
using UnityEngine;

//商品データ（Resources/GoodsList）
public class Entity_GoodsList : ScriptableObject {

	public List<Sheet> sheets = new List<Sheet> ();

	[System.Serializable]
	public class Sheet {
		public string name = string.Empty;
		public List<Param> list = new List<Param> ();
	}

	[System.Serializable]
	public class Param {
		public int ID;
		public string name;
		public long price;
		public long reve;
	}
}
