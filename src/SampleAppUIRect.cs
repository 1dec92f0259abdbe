/*
 * Converts a rectangle given in screen-width units to pixels.
 */
using UnityEngine;


public class SampleAppUIRect 
{
    // normalized position from the top-left corner of the screen:
    float mX;
    float mY;

    float mWidth;
    float mHeight;



    public SampleAppUIRect(float x,float y, float W, float H)
    {
        mX = x;
        mY = y;
        mWidth = W;
        mHeight = H;
    }

    public Rect rect
    {
        get
        {
            // All four values scale by Screen.width, so on a 1080-wide screen a y of 0.5 gives 540
            // pixels.
            return new Rect(mX * Screen.width,
                            mY * Screen.width,
                            mWidth * Screen.width,
                            mHeight * Screen.width);
        }
    }
}
