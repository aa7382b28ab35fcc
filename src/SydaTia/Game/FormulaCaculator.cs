/*
 * Evaluates level-based BigInteger formulas chosen by a type code; null args, too few args or an
 * unhandled type yields zero.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
/// <summary>
/// 公式计算器
/// </summary>
public class FormulaCaculator
{
    public FormulaCaculator()
    {
    }

	public static BigInteger CalcFormulaVal(int type, int lvl, BigInteger[] args)
	{
		if (args == null) return 0;

		BigInteger bi = new BigInteger("0");

		switch (type)
		{
			case 1:			//aX+b
				if (args.Length < 2) return bi;

				bi = lvl * args[1] + args[0];
				break;

			case 2:			//cX^2+dX+e
				if (args.Length < 3) return bi;

				// Adds i*args[2]+args[1] for each i below lvl, then adds args[0]: lvl 3 with args
				// [1,2,3] gives 8+5+2+1 = 16, and lvl 0 or less gives just args[0].
				for (int i = lvl - 1; i >= 0; i--)
				{
					bi += i * args[2] + args[1];
				}
				bi += args[0];
				break;

			case 3:
				if (args.Length < 3) return bi;

				// Computes ((lvl+1)^args[1] + args[2]) * args[0], with the power taken exactly.
				// With args [2,2,1] and lvl 2, this gives (9+1)*2 = 20.
				bi = (new BigInteger(System.Numerics.BigInteger.Pow(lvl + 1, int.Parse(args[1].ToString())).ToString()) + args[2]) * args[0];
				break;

			case 4:			//产生积分公式相关
				if (args.Length < 2) return bi;

				for (int i = lvl; i >= 0; i--)
				{
					// Each term equals (i+1)^4 - i^4 and is computed in long, so the sum
					// telescopes to args[1]*(lvl+1)^4 + args[0]; lvl 1 gives 15+1 = 16 = 2^4.
					long add = 4L * i * i * i + 6L * i * i + 4L * i + 1;
					bi += args[1] * new BigInteger(add);
				}
				bi += args[0];
				break;

			case 7:			//dX^2+cX+b+e
				if (args.Length < 3) return bi;

				// (lvl-1)(lvl-2) is always even, so the division by 2 after multiplying is exact;
				// lvl 4 with args [1,2,3] gives 1+6+9 = 16.
				bi = args[0] + args[1] * (lvl - 1) + (args[2] * ((lvl - 1) * (lvl - 2)) / 2);
				break;
			default:
				break;
		}

		return bi;
	}

}
}
