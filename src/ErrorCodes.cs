/// <summary>
/// Holds a shared numeric error code as a static field that any code can reassign.
/// </summary>
public class ErrorCodes
{
    public static int SHOP_NOT_FOUND = 2051;
}
