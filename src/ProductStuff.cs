using UnityEngine;

/// <summary>
/// Класс хранения данных о товаре в магазине 
/// </summary>
public class ProductStuff
{
    //actual Catalog Item current Product Id
    public int Id { get; set; }
    //icon product for user
    public Sprite IconSprite { get; set; }
    //description product
    public string Description { get; set; }
    //price product
    public string Price { get; set; }
}
