/*
 * One bar: its label and its numeric value. Values above zero are what the analytics popups treat
 * as data.
 */
using UnityEngine;

public class BarChartData
{

    public string name 
    { 

        get; set; 
    
    }

    public float value 
    { 
    
        get; set; 
    
    }

}
