// Stand-in for the ads service: an interstitial only writes a line that it shows.
using System;
using UnityEngine;

public class PublicityController : MonoBehaviour
{
    public void ShowInterstitial()
    {
        Console.WriteLine("[Ad] Interstitial shows");
    }
}
