/*
 * Stores seven values passed to the constructor without checks and exposes each through a
 * read-only virtual property, so subclasses can override what callers see.
 */
namespace Org.BouncyCastle.Math.EC.Endo {
public class GlvTypeBParameters {
	protected readonly BigInteger beta, lambda;
	/// <summary>
	/// The arrays are kept by reference: V1 and V2 hand back these same instances, not copies.
	/// </summary>
	protected readonly BigInteger[] v1, v2;
	protected readonly BigInteger g1, g2;
	protected readonly int bits;

	public GlvTypeBParameters(BigInteger beta, BigInteger lambda, BigInteger[] v1, BigInteger[] v2, BigInteger g1, BigInteger g2, int bits) {
		this.beta = beta;
		this.lambda = lambda;
		this.v1 = v1;
		this.v2 = v2;
		this.g1 = g1;
		this.g2 = g2;
		this.bits = bits;
	}

	public virtual BigInteger Lambda {
		get { return lambda; }
	}

	public virtual BigInteger G1 {
		get { return g1; }
	}

	public virtual BigInteger Beta {
		get { return beta; }
	}

	public virtual int Bits {
		get { return bits; }
	}

	public virtual BigInteger[] V2 {
		get { return v2; }
	}

	public virtual BigInteger G2 {
		get { return g2; }
	}

	public virtual BigInteger[] V1 {
		get { return v1; }
	}
}
}
