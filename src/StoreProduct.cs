using UnityEngine;

/// <summary>
/// Класс хранения данных  продукта в магазине
/// </summary>
public class StoreProduct
{
    //actual Catalog Item current Product Id
    public int Id { get; set; }
    //icon product for user
    public Sprite IconSprite { get; set; }
    //title product
    public string Title { get; set; }
    //count stuff product
    public string StuffCount { get; set; }
    //is choosen in shop product
    public bool IsChoosen { get; set; }
    //is active for buy product
    public bool IsActive { get; set; }
}
