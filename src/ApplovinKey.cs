/*
 * Holds a single scene instance with an inspector-set EncryptedKey and, on Awake, copies the
 * application bundle identifier into the static tempBundle.
 */
using UnityEngine;

public class ApplovinKey : MonoBehaviour
{
    private static ApplovinKey _instance = null;
    public static ApplovinKey Instance
    {
        get { return _instance; }
    }
        

    public string EncryptedKey = string.Empty;

    public static string tempBundle = null;

    void Awake(){
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
        } else {
            _instance = this;
        }

        tempBundle = UnityEngine.Application.bundleIdentifier;

    }
}
