/*
 * Represents large values as a float head times ten to an integer exponent. The int constructor
 * keeps the head in [1, 1000) with the exponent a multiple of 3. Every arithmetic operator returns
 * a new instance and shifts the head by at most one step of 1000 to bring it back into range.
 * Comparisons look at the exponent first and the head second. ToString prints one letter suffix
 * for each three of exponent.
 */
using UnityEngine;

//大数逻辑处理
public class BigNumber
{
    /// <summary>
    /// Significant part of the value.
    /// </summary>
    public float mHeadNumber;
    /// <summary>
    /// Power of ten that the head is multiplied by.
    /// </summary>
    public int mZeroNumber;


    static string[] SUFFIXES = "	k	m	b	t	aa	bb	cc	dd	ee	ff	gg	hh	ii	jj	kk	ll	mm	nn	oo	pp	qq	rr	ss	tt	uu	vv	ww	xx	yy	zz".Split('\t');

    public BigNumber(float v1, int v2)
    {
        this.mHeadNumber = v1;
        this.mZeroNumber = v2;
    }

    public BigNumber(BigNumber v)
    {
        this.mHeadNumber = v.mHeadNumber;
        this.mZeroNumber = v.mZeroNumber;
    }

    public BigNumber(int v)
    {
        this.mHeadNumber = v;
        this.mZeroNumber = 0;
        // Moves three zeros into the exponent at a time: 1234567 becomes 1234.567 and then
        // 1.234567 with exponent 6.
        while (this.mHeadNumber / 1000 >= 1)
        {
            this.mHeadNumber /= 1000;
            this.mZeroNumber += 3;
        }
    }

    /// <summary>
    /// Expects "head,zeros", for example "1.5,6"; it throws when the comma is absent. The head is
    /// read with a dot as decimal point whatever the device culture.
    /// </summary>
    public BigNumber(string v)
    {
        char[] c = new char[] { ',' };
        string[] s = v.Split(c);
        mHeadNumber = float.Parse(s[0], System.Globalization.CultureInfo.InvariantCulture);
        mZeroNumber = int.Parse(s[1]);
    }

    public override string ToString()
    {
        if (this.mZeroNumber > 0)
        {
            string s = string.Empty;
			// The suffix for exponent e is entry e/3, so 3 gives "k" and 6 gives "m". Exponents
			// beyond the table print as "E+" followed by the exponent.
			if (Mathf.FloorToInt(mZeroNumber / 3) < SUFFIXES.Length) {
				s = SUFFIXES[Mathf.FloorToInt(mZeroNumber / 3)];
			}else {
				s = "E+"+mZeroNumber.ToString();
			}
            // A head of 1.5 with exponent 6 prints as "1.50 m"; with no exponent the head is
            // printed as a whole number.
            return string.Format("{0:F2} {1}", mHeadNumber, s);
        }
        return string.Format("{0:F0}", mHeadNumber);
    }

    public static BigNumber operator +(BigNumber lhs, BigNumber rhs)
    {
        BigNumber v0 = new BigNumber(lhs);
        // The operand with the smaller exponent is scaled down by ten to the difference:
        // (5,3)+(200,0) gives 5 + 0.2, that is (5.2,3).
        if (lhs.mZeroNumber == rhs.mZeroNumber)
        {
            v0.mHeadNumber += rhs.mHeadNumber;
        }
        else if (lhs.mZeroNumber > rhs.mZeroNumber)
        {
            v0.mHeadNumber += rhs.mHeadNumber / Mathf.Pow(10, lhs.mZeroNumber - rhs.mZeroNumber);
        }
        else
        {
            v0 = new BigNumber(rhs);
            v0.mHeadNumber += lhs.mHeadNumber / Mathf.Pow(10, rhs.mZeroNumber - lhs.mZeroNumber);
        }

        // A single shift is enough for normalised heads: 600+600 at the same exponent gives 1200,
        // which becomes (1.2, +3).
        if (v0.mHeadNumber >= 1000)
        {
            v0.mHeadNumber /= 1000;
            v0.mZeroNumber += 3;
        }

        return v0;
    }

    public static BigNumber operator -(BigNumber lhs, BigNumber rhs)
    {
        BigNumber v0 = new BigNumber(lhs);

        if (lhs.mZeroNumber == rhs.mZeroNumber)
        {
            v0.mHeadNumber -= rhs.mHeadNumber;
        }
        else if (lhs.mZeroNumber > rhs.mZeroNumber)
        {
            v0.mHeadNumber -= rhs.mHeadNumber / Mathf.Pow(10, lhs.mZeroNumber - rhs.mZeroNumber);
        }
        else
        {
            v0.mHeadNumber -= rhs.mHeadNumber * Mathf.Pow(10, rhs.mZeroNumber - lhs.mZeroNumber);
        }

        // A zero result also resets the exponent, so zero has one form, (0,0).
        if (v0.mHeadNumber == 0)
        {
            v0.mZeroNumber = 0;
        }
        else if (v0.mHeadNumber < 1)
        {
            // Shifts down one step of 1000 when the head drops below 1; negative results and
            // results below 1 with no exponent become 0, so the result never goes negative.
            if (v0.mZeroNumber > 0 && v0.mHeadNumber > 0)
            {
                v0.mHeadNumber *= 1000;
                v0.mZeroNumber -= 3;
            }
            else
            {
                v0.mHeadNumber = 0;
                v0.mZeroNumber = 0;
            }
        }

        // Keeps the exponent from going below zero after the downward shift.
        if(v0.mZeroNumber < 0)
        {
            v0.mZeroNumber = 0;
        }
        return v0;
    }

    public static BigNumber operator *(BigNumber lhs, BigNumber rhs)
    {
        BigNumber v0 = new BigNumber(lhs);

        // Heads multiply and exponents add; two heads below 1000 give a product below a million,
        // so one shift brings it back into range.
        v0.mZeroNumber += rhs.mZeroNumber;
        v0.mHeadNumber *= rhs.mHeadNumber;

        if (v0.mHeadNumber >= 1000)
        {
            v0.mHeadNumber /= 1000;
            v0.mZeroNumber += 3;
        }

        // A zero product resets the exponent.
        if (v0.mHeadNumber == 0)
        {
            v0.mHeadNumber = 0;
            v0.mZeroNumber = 0;
        }

        return v0;
    }

    public static float operator /(BigNumber lhs, BigNumber rhs)
    {
        BigNumber v0 = new BigNumber(lhs);
        v0.mZeroNumber -= rhs.mZeroNumber;
        v0.mHeadNumber /= rhs.mHeadNumber;

        // Returns a plain float ratio, not a BigNumber: (3,6)/(1.5,3) gives 2 times 10^3, that is
        // 2000.
        return v0.mHeadNumber * Mathf.Pow(10, v0.mZeroNumber);
    }

    public static BigNumber operator /(BigNumber lhs, float rhs)
    {
        BigNumber v0 = new BigNumber(lhs);
        v0.mHeadNumber /= rhs;
        if (v0.mZeroNumber == 0)
        {
            // With no exponent the head is rounded up to a whole number, so (5,0)/10 gives 1, not
            // 0.5.
            v0.mHeadNumber = Mathf.Ceil(v0.mHeadNumber);
        }

        // A head that falls between 0 and 1 moves down one step when there is an exponent: (0.5,3)
        // becomes (500,0).
        if (v0.mHeadNumber > 0 && v0.mHeadNumber < 1)
        {
            if (v0.mZeroNumber > 0)
            {
                v0.mHeadNumber *= 1000;
                v0.mZeroNumber -= 3;
            }
            else
            {
                v0.mHeadNumber = 1;
                v0.mZeroNumber = 0;
            }
        }

        if (v0.mHeadNumber == 0)
        {
            v0.mZeroNumber = 0;
        }

        return v0;
    }

    public static bool operator >=(BigNumber lhs, BigNumber rhs)
    {
        // Combines the > and == operators for BigNumber.
        if (lhs > rhs || lhs == rhs)
        {
            return true;
        }

        return false;
    }

    public static bool operator <=(BigNumber lhs, BigNumber rhs)
    {
        if (lhs < rhs || lhs == rhs)
        {
            return true;
        }

        return false;
    }

    public static bool operator >(BigNumber lhs, BigNumber rhs)
    {
        // The exponent decides before the head, so (1,6) is greater than (999,3).
        if (lhs.mZeroNumber > rhs.mZeroNumber)
        {
            return true;
        }
        else if (lhs.mZeroNumber < rhs.mZeroNumber)
        {
            return false;
        }

        return lhs.mHeadNumber > rhs.mHeadNumber;
    }

    public static bool operator <(BigNumber lhs, BigNumber rhs)
    {
        if (lhs.mZeroNumber < rhs.mZeroNumber)
        {
            return true;
        }
        else if (lhs.mZeroNumber > rhs.mZeroNumber)
        {
            return false;
        }

        return lhs.mHeadNumber < rhs.mHeadNumber;
    }

    public static bool operator >(BigNumber lhs, int rhs)
    {
        // The int is scaled to this value's exponent: comparing (1.5,3) with 1000 compares 1.5
        // with 1.
        float tmp = rhs / Mathf.Pow(10, lhs.mZeroNumber);

        return lhs.mHeadNumber > tmp;
    }

    public static bool operator <(BigNumber lhs, int rhs)
    {
        float tmp = rhs / Mathf.Pow(10, lhs.mZeroNumber);

        return lhs.mHeadNumber < tmp;
    }

    public static BigNumber operator *(BigNumber lhs, float rhs)
    {
        BigNumber v0 = new BigNumber(lhs);

        // Rounds the head up to two decimals; with no exponent it is then rounded up to a whole
        // number. For example, (1,0)*1.04 comes to about 1.04 and ends as 2.
        v0.mHeadNumber *= rhs * 100;
        v0.mHeadNumber = Mathf.Ceil(v0.mHeadNumber);
        v0.mHeadNumber /= 100;

        // One step of 1000 renormalises the head.
        if (v0.mHeadNumber >= 1000)
        {
            v0.mHeadNumber /= 1000;
            v0.mZeroNumber += 3;
        }

        if (v0.mZeroNumber == 0)
        {
            v0.mHeadNumber = Mathf.Ceil(v0.mHeadNumber);
        }

        if (v0.mHeadNumber == 0)
        {
            v0.mHeadNumber = 0;
            v0.mZeroNumber = 0;
        }

        return v0;
    }

    public static bool operator ==(BigNumber lhs, int rhs)
    {
        // Exact float comparison after scaling, so (0,0)==0 is true.
        float tmp = rhs / Mathf.Pow(10, lhs.mZeroNumber);

        return lhs.mHeadNumber == tmp;
    }

    public static bool operator !=(BigNumber lhs, int rhs)
    {
        float tmp = rhs / Mathf.Pow(10, lhs.mZeroNumber);

        return lhs.mHeadNumber != tmp;
    }

    public static bool operator ==(BigNumber lhs, BigNumber rhs)
    {
        // Both fields must match exactly, so (1000,0) and (1,3) are not equal.
        return lhs.mHeadNumber == rhs.mHeadNumber && lhs.mZeroNumber == rhs.mZeroNumber;
    }

    public static bool operator !=(BigNumber lhs, BigNumber rhs)
    {
        return !(lhs == rhs);
    }
}
