/*
 * A round id paired with the int values in res.
 */
using UnityEngine;

public class SicboResInfo
{
    public SicboResInfo()
    {
    }
    
    public int roundId { get; set; }
    public int[] res { get; set; }

    /// <summary>
    /// Sums res and compares the total with 11. For example, [3,4,5] gives 12, so true; [1,2,3]
    /// gives 6, so false; an empty res gives false.
    /// </summary>
    public bool isBig()
    {
        int total = 0;
        foreach (var num in res)
        {
            total += num;
        }

        return total >= 11;
    } 
}
