/*
 * Declares a callback taking n, m and x, writing f and filling con.
 */
namespace brinovia
{
    public delegate void CalcfcDelegate(int n, int m, double[] x, out double f, double[] con);
}
