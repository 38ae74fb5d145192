/*
 * Samples a cubic Bezier so that equal input steps cover equal distances. The constructor measures
 * the curve as a polyline into a cumulative length table, and point maps a distance fraction
 * through that table before evaluating the curve.
 */
using UnityEngine;

public class LTBezier{
	public float length;
	
	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	private float len;

	private float[] arcLengths;

	public LTBezier( Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision ){
		this.a = a;
		// These are the power-basis coefficients, so bezierPoint computes aa·t³ + bb·t² + cc·t +
		// a.
		aa = (-a + 3.0f*(b-c) + d);
		bb = (3.0f*(a+c) - 6.0f*b);
		cc = (3.0f*(b-a));
		// This is the number of segments; precision 0.05 gives 20 segments and 21 table entries.
		len = 1.0f/precision;

		arcLengths = new float[(int)len+1];
		arcLengths[0] = 0;

		Vector3 ov = a;
		Vector3 v;
		float clen = 0.0f;
		for( int i = 1; i <= len; i++ ) {
			v = bezierPoint( i*precision );
			clen += (ov-v).magnitude;
			this.arcLengths[i] = clen;
			ov = v;
		}
		length = clen;
	}

	private float map( float u ){
		float targetLength = u*this.arcLengths[ (int)len ];
		int low = 0,
			high = (int)(len),
			index = 0;
		while (low < high){
			index = low + ((int)((high - low) / 2f) | 0);
			if (this.arcLengths[index] < targetLength){
				low = index + 1;
			} else{
				high = index;
			}
		}
		if (this.arcLengths[index] > targetLength){
			index--;
		}

		if( index < 0 )
			index = 0;

		// Interpolates within the found segment; with table [0,1,3,4,6] and u 0.5, the target is
		// 3, index is 1, and t = (1 + 2/2)/4 = 0.5.
		return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / len;
	}

	private Vector3 bezierPoint( float t ){
		return ((aa * t + bb) * t + cc) * t + a;
	}

	/**
	 * Given <code>t</code> in <tt>[0,&nbsp;1]</tt>,
	 * returns the coordinates of the corresponding point <tt>B(t)</tt> on the curve.
	 *
	 * @param t				Fractional distance along the curve to sample.
	 * @return				<tt>B(t)</tt>
	 */
	public Vector3 point( float t ){
		return bezierPoint(this.map(t));
	}
}
