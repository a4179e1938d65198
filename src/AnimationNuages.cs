/*
 * Stores two public flags for other code to read. StartAnimTrue raises isStartAnim and clears
 * isHalfPast, and HalfPast raises only isHalfPast.
 */
using UnityEngine;

public class AnimationNuages : MonoBehaviour {

    public bool isStartAnim = false;
    public bool isHalfPast = false;
    public void StartAnimTrue()
    {
        isStartAnim = true;
        isHalfPast = false;
    }

    public void StartAnimFalse()
    {
        isStartAnim = false;
    }

    public void HalfPast()
    {
        isHalfPast = true;
    }
}
