/*
 * Holds a URL and an HTML string. StartWebView overwrites each one only when the matching argument
 * is not null.
 */
using UnityEngine;


public class TermsWebView : MonoBehaviour
{
    public string Url { get; set; }
    private string htmlText { get; set; }
    
    public void StartWebView(string Url, string text)
    {
        if (Url != null)
        {
            this.Url = Url;
        }

        if (text != null)
        {
            this.htmlText = text;
        }
    }
}
