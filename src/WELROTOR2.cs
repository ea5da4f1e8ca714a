/*
 * Exposes one static read-only string for other code to read.
 */
using UnityEngine;
using IFacebook;

public class WELROTOR2
{
    public static readonly string PUBLIC_AES_KEY = "YOUR_AES_KEY";
}
