/*
 * Plain serializable records of public string fields: a customer id, and a product list whose
 * items carry order, product, expiration and device details.
 */
using System;
using UnityEngine;


[Serializable]
public class userIdClass
{
		public string id_customer;

}//END userIdClass

[Serializable]
public class ProductsData
{
	public ProductItem[] items;
}//END productsData

[Serializable]
public class ProductItem
{
	public string id_order_detail;
	public string id_product;
	public string isbn;
	public string book;
	public string expiration;
	public string quantity;
	public string[] devices;
}//END ProductItem
