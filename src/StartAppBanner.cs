/*
 * When the component's object starts, initializes StartApp and adds an AUTOMATIC-type banner at
 * the TOP position.
 */
using UnityEngine;

public class StartAppBanner : MonoBehaviour {

    void Start () {
        StartApp.StartAppWrapper.init ();
        StartApp.StartAppWrapper.addBanner (StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
    }
}
