/*
 * Precomputes, for one radius, a table of antialiased circle edge samples and keeps the last four
 * tables in a static round-robin cache. round_square steps x through one octant, storing the
 * rounded outer coordinate, the floored inner coordinate and the fraction scaled to 0–255 as
 * alpha. It also writes the mirrored entry at index iy, and size counts how many times an entry
 * was set.
 */
using System;

namespace Renvaren.Drawing
{
	#region CircleDrawCalculator
	internal struct CircleDrawCalculator
	{
		static CircleDrawCalculator[] clipHelper = new CircleDrawCalculator[COUNT];
		static int index = 0;

		const int COUNT = 4;

		public readonly static CircleDrawCalculator Empty = new CircleDrawCalculator(0);

		public c_line[] P;

		public double dR;
		public int R;
		public int R_Sqrt2;

		public CircleDrawCalculator(double r)
		{
			dR = r;
			R = (int)r;
			// Radii of 1 or less store only the quarter-disc area as coverage; for example, r=1
			// gives π/4*255 ≈ 200.
			if (r <= 1)
			{
				R_Sqrt2 = 0;
				P = new c_line[2];
				P[0].Set(0, 0, 1, (int)(Math.PI * r * r * 255 / 4));
				P[1].Set(0, 0, 1, (int)(Math.PI * r * r * 255 / 4));
				return;
			}
			R_Sqrt2 = (int)System.Math.Round(r / System.Math.Sqrt(2));
			P = new c_line[(int)(r + 0.5) + 1];
			round_square(r);
		}

		public bool IsEmpty
		{
			get { return R == 0; }
		}

		//cache search
		public static CircleDrawCalculator GetHelper(double R)
		{
			// Matching uses exact equality on the double radius. Unused slots have dR 0, so a
			// request for radius 0 returns a default value whose P is null.
			for (int i = 0; i < COUNT; i++)
				if (clipHelper[i].dR == R)		//lookup
					return clipHelper[i];

			if (index == COUNT)
				index = 0;
			clipHelper[index++] = new CircleDrawCalculator(R);

			return clipHelper[index - 1];
		}

		//round square
		void round_square(double r)
		{
			int x = 0;
			double R2 = r * r;
			double y = r;
			int iy = (int)(y + .5);
			int fy = (int)y;
			int afy = (int)((y % 1) * 256);

			// A whole-number radius has no fraction, so the inner coordinate drops by one and
			// alpha becomes full; for example, r=5 gives fy 4 and afy 255.
			if (afy == 0)
			{
				fy--;
				afy = 255;
			}

			while (x < iy)
			{
				P[x].Set(iy, fy, P[x].size + 1, afy);
				P[iy].Set(x, x, P[iy].size + 1, afy);

				x++;
				y = Math.Sqrt(R2 - x * x);
				iy = (int)(y + .5);
				fy = (int)y;
				afy = (int)((y % 1) * 256);
			}
			if (x <= R)
			{
				if (P[x].x == 0)		//silde-effect: y == x is on diagonal only
				{
					P[x].x = iy;
					P[x].size++;
				}
				if (P[x].xa == 0)
				{
					P[x].xa = x;
					P[x].alpha = afy;
				}
			}
		}
	}
	internal struct c_line
	{
		/// <summary>
		/// outer start x
		/// </summary>
		public int x;

		public int size;

		/// <summary>
		/// inner x
		/// </summary>
		public int xa;

		/// <summary>
		/// outer alpha weight 1,..,255
		/// </summary>
		public int alpha;

		public void Set(int _x, int _xa, int _size, int _alpha)
		{
			x = _x;
			xa = _xa;
			size = _size;
			alpha = _alpha;
		}
	}
	#endregion
}
