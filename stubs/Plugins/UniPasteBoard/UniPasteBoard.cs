// Stand-in for UniPasteBoard (the device clipboard): the stand-in device's clipboard is held in
// memory for the run.
public static class UniPasteBoard
{
    static string clipboard = "";

    public static void SetClipBoardString(string text) => clipboard = text ?? "";
}
