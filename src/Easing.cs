/*
 * Static easing curves that remap progress k, normally 0 to 1, to an eased value; each nested
 * class gives In, Out and InOut forms of one shape. Most InOut forms double k in place and branch
 * at the midpoint, running a half-scale In below 0.5 and a half-scale Out above it. Bounce builds
 * its In and InOut from its Out.
 */
using UnityEngine;

public class Easing{
	
	public Easing(){}
	
	// Linear
	public static float Linear(float k){ return k; }
	
	// QUADRATIC 
	public class Quadratic {
		public Quadratic(){}
		
		public static float In(float k){ return k*k; }
		public static float Out(float k){ return k*(2f - k); }
		public static float InOut(float k){
			if((k *= 2f) < 1f) return 0.5f * k * k;
			// After doubling, --k recentres the upper half; k=0.75 becomes 1.5 then 0.5, giving
			// -0.5*(0.5*-1.5-1) = 0.875.
			return - 0.5f * (--k * (k - 2f) - 1f);
		}
	}
	
	// CUBIC 
	public class Cubic{
		public Cubic(){}
		public static float In(float k){ return k*k*k; }
		/// <summary>
		/// --k shifts k into -1..0, so the result is 1 plus (k-1) cubed; k=0.5 gives 1-0.125 =
		/// 0.875.
		/// </summary>
		public static float Out(float k){ return 1f + (--k) * k * k; }
		public static float InOut(float k){
			if((k *= 2f) < 1f) return 0.5f * k * k * k;
			return 0.5f * ((k -= 2f) * k * k + 2f);
		}
	}
	
	// QUARTIC 
	public class Quartic{
		public Quartic(){}
		public static float In(float k){ return k*k*k*k; }
		public static float Out(float k){ return 1f - (--k) * k * k * k;}
		public static float InOut(float k){
			if((k *= 2f) < 1f) return 0.5f * k * k * k * k;
			return - 0.5f * ((k -= 2f) * k * k * k - 2f);
		}
	}
	
	// QUINTIC 
	public class Quintic{
		public Quintic(){}
		public static float In(float k){ return k*k*k*k*k; }
		public static float Out(float k){ return 1f + (--k) * k * k * k * k; }
		public static float InOut(float k){
			if ((k *= 2f) < 1f) return 0.5f * k * k * k * k * k;
			return 0.5f * ((k -= 2f) * k * k * k * k + 2f);
		}
	}
	
	// SINUSOIDAL 
	public class Sinusoidal{
		public Sinusoidal(){}
		public static float In(float k){ return 1f - Mathf.Cos(k * Mathf.PI / 2f); }
		public static float Out(float k){ return Mathf.Sin(k * Mathf.PI / 2f); }
		/// <summary>
		/// Half a cosine period spans the whole range, so no midpoint branch is needed; k=0.5 gives
		/// 0.5.
		/// </summary>
		public static float InOut(float k){ return 0.5f * (1f - Mathf.Cos(Mathf.PI * k)); }
	}
	
	// EXPONENTIAL 
	public class Exponential{
		public Exponential(){}
		/// <summary>
		/// The formula would give 1/1024 at k=0, so zero is returned exactly there; Out does the
		/// same for 1 at k=1.
		/// </summary>
		public static float In(float k){ return k == 0f ? 0f : Mathf.Pow(1024f, k - 1f); }
		public static float Out(float k){ return k == 1f ? 1f : 1f - Mathf.Pow(2f, - 10f * k); }
		public static float InOut(float k){
			if (k == 0f) return 0f;
			if (k == 1f) return 1f;
			if((k *= 2f) < 1f) return 0.5f * Mathf.Pow(1024f, k - 1f);
			return 0.5f * (-Mathf.Pow(2f, -10f*(k - 1f)) + 2);
		}
	}
	
	// CIRCULAR 
	public class Circular{
		public Circular(){}
		public static float In(float k){ return 1f - Mathf.Sqrt(1f - k * k); }
		public static float Out(float k){ return Mathf.Sqrt(1f - (--k) * k); }
		public static float InOut(float k){
			if((k *= 2f) < 1f) return -0.5f * (Mathf.Sqrt(1f - k * k) - 1f);
			return 0.5f * (Mathf.Sqrt(1f - (k -= 2) * k) + 1f);
		}
	}
	
	// ELASTIC 
	public class Elastic{
		public Elastic(){}
		public static float In(float k){
			if (k == 0) return 0;
			if (k == 1) return 1;
			// The k-=1 inside Pow runs first, so the Sin also sees k shifted into -1..0; the sine
			// has period 0.4 and the growing power of 2 makes the swings largest near k=1.
			return -Mathf.Pow(2,10*(k-=1))*Mathf.Sin((k-0.1f)*(2*Mathf.PI)/0.4f);
		}
		
		public static float Out(float k){
			if (k == 0) return 0;
			if (k == 1) return 1;
			return Mathf.Pow(2,-10*k) * Mathf.Sin((k-0.1f)*(2*Mathf.PI)/0.4f) + 1;
		}
		public static float InOut(float k){
			if((k*=2)<1) return -0.5f*(Mathf.Pow(2,10*(k-=1))*Mathf.Sin((k-0.1f)*(2*Mathf.PI)/0.4f));
			return Mathf.Pow(2,-10*(k-=1))*Mathf.Sin((k-0.1f)*(2*Mathf.PI)/0.4f)*0.5f+1;
		}
	}
	
	// BACK 
	public class Back{
		public Back(){}
		
		/// <summary>
		/// Overshoot amounts shared by all callers: s for In and Out, s2 for InOut; larger values
		/// deepen the dip below 0 and the rise past 1.
		/// </summary>
		static float s = 1.70158f;
		static float s2 = 2.5949094f;
		
		public static float In(float k){ return k * k * ((s + 1f) * k - s); }
		public static float Out(float k){ return (k -= 1f) * k * ( ( s + 1f ) * k + s ) + 1f; }
		public static float InOut(float k){
			if((k *= 2f) < 1f) return 0.5f * (k * k * ((s2 + 1f) * k - s2));
			return 0.5f * ((k -= 2f) * k * ((s2 + 1f) * k + s2) + 2f);
		}
	}
	
	// BOUNCE 
	public class Bounce{
		public Bounce(){}
		
		public static float In(float k){ return 1f - Out(1f - k); }
		/// <summary>
		/// Four parabolas of equal curvature split at multiples of 1/2.75, with vertices at 0.75,
		/// 0.9375 and 0.984375 after the first; k=0.5 falls in the second, giving 0.015625+0.75 =
		/// 0.765625.
		/// </summary>
		public static float Out(float k){
			if(k < (1f / 2.75f)) {
				return 7.5625f * k * k;
			} else if(k < (2f / 2.75f)){
				return 7.5625f * (k -= (1.5f/2.75f)) * k + 0.75f;
			} else if(k < (2.5f/2.75f)){
				return 7.5625f * (k -= (2.25f/2.75f)) * k + 0.9375f;
			}else {
				return 7.5625f * (k -= (2.625f/2.75f)) * k + 0.984375f;
			}
		}
		public static float InOut(float k){
			if(k < 0.5f){
				return In(k*2f)*0.5f;
			}else{
				return ( Out(k*2f-1f)*0.5f)+0.5f;	
			}
		}
	}
}
