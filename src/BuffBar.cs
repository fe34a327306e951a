/*
 * Holds one buff, pairing a BUFF_TYPE, cast from an integer code in the second constructor, with a
 * float value.
 */
using UnityEngine;

public class BuffBar
{
    public BUFF_TYPE bufType;
    public float bufVal;

    public BuffBar()
    {

    }
    public BuffBar(int bufType, float bufVal) {
        this.bufType = (BUFF_TYPE)bufType;
        this.bufVal = bufVal;
    }


}
