/*
 * Tests a value against a threshold using the relational operator chosen by a CompareType, with
 * float and int overloads that handle the same cases in the same order.
 */
using UnityEngine;

public static class CompareHelper
{
    public static bool Compare(float val, float threshold, CompareType compareType)
    {
        // Any CompareType value without a case here falls out of the switch and returns false.
        switch(compareType)
        {
            case CompareType.Less:
                return val < threshold ? true : false;

            case CompareType.Greater:
                return val > threshold ? true : false;

            case CompareType.Equal:
                // This is exact float equality, so values that differ only by rounding compare
                // unequal; any comparison with NaN is false in every case.
                return val == threshold ? true : false;

            case CompareType.LessEqual:
                return val <= threshold ? true : false;

            case CompareType.GreaterEqual:
                return val >= threshold ? true : false;
        }

        return false;
    }

    public static bool Compare(int val, int threshold, CompareType compareType)
    {
        switch (compareType)
        {
            case CompareType.Less:
                return val < threshold ? true : false;

            case CompareType.Greater:
                return val > threshold ? true : false;

            case CompareType.Equal:
                return val == threshold ? true : false;

            case CompareType.LessEqual:
                return val <= threshold ? true : false;

            case CompareType.GreaterEqual:
                return val >= threshold ? true : false;
        }

        return false;
    }

}
