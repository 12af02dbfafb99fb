/*
 * Holds named values of any type in one dictionary for OnStartScreen and OnStartPopup, and typed
 * getters read them back by unboxing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bundle {
    Dictionary<string, object> bundles;

    public Bundle() {
        bundles = new Dictionary<string, object>();
    }

    public Bundle(string key, object value) {
        this.bundles = new Dictionary<string, object>();
        bundles.Add(key, value);
    }

    public void AddKey(string key, object value) {
        // Add throws on a duplicate key and never overwrites.
        bundles.Add(key, value);
    }

    public bool GetValueBool(string key) {
        // A missing key throws, and unboxing needs the exact stored type, so an int read as a
        // float throws.
        return (bool) this.bundles[key];
    }

    public int GetValueInt(string key) {
        return (int) this.bundles[key];
    }

    public string GetValueStr(string key) {
        return (string) this.bundles[key];
    }

    public float GetValueFloat(string key) {
        return (float) this.bundles[key];
    }
    public object GetValueObject(string key) {
        return this.bundles[key];
    }

    public bool IsContainKey(string key) {
        return this.bundles.ContainsKey(key);
    }
}
