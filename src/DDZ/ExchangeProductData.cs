/*
 * Plain holder for an exchange product's id, price, name and count strings.
 */
using UnityEngine;

namespace DDZ
{
    public class ExchangeProductData
{


    public string productId = "";
    public string price = "";
    public string productName = "";
    public string count = "";

}
}
