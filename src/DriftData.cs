/*
 * Holds an integer range, min to max, paired with a result string.
 */
using UnityEngine;

public class DriftData
{
    public DriftData(){ }
    public DriftData(int mmin, int mmax, string mres)
    {
        min = mmin;
        max = mmax;
        res = mres;
    }
    public int min = 0;
    public int max = 0;
    public string res = "";
}
