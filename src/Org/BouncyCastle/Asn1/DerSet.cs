/*
 * Holds an ASN.1 SET of encodable members and writes it out in DER form. The constructors add
 * members one by one; the array and vector forms can also run Sort over them. The FromVector
 * factories that test for Count < 1 return the shared Empty instance for a vector with no members,
 * instead of building a new object. Encode writes each member, in the set's current order, into a
 * private buffer and then emits that buffer as the contents of one constructed SET element. The
 * EncodeVariant methods follow the same path but pass a different literal tag.
 */
using System;

using Org.BouncyCastle.Utilities;
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    /**
     * A Der encoded set object
     */
    public class DerSet
        : Asn1Set
    {
        /** Create an empty set */
        public DerSet()
            : base(0)
        {
        }
        internal static DerSet FromVectorWithSortVariant1(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty :
                new DerSet(v, doSort);
        }

        public static DerSet FromVectorVariant1(Asn1EncodableVector v)
        {
            // A vector with Count 0 returns the shared Empty. Any larger count goes through the
            // sorting constructor, so a vector holding b then a comes back reordered by Sort.
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        public static DerSet FromVectorVariant2(Asn1EncodableVector v)
        {
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal static DerSet FromVector(Asn1EncodableVector v, bool doSort)
        {
            // With doSort false, the members keep the vector's order, which suits callers that
            // already have them in the order they want. A Count of 0 still maps to Empty whatever
            // doSort is.
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant2(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        public static DerSet FromVectorVariant3(Asn1EncodableVector v)
        {
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal virtual void EncodeVariant1(
            DerOutputStream
                derOut)
        {
            // The members are encoded into a scratch buffer first because WriteEncoded needs the
            // complete contents, and so their length, before it can write the outer element.
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            // The inner writer is disposed before ToArray copies the buffer, so the copy is taken
            // only after the writer is done with it.
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            // The member bytes are built as in Encode, but the element is written with the literal
            // -47 as the tag argument instead of the SET tag.
            derOut.WriteEncoded(-47, bytes);
        }
        /**
         * create an empty set
         */
        public static readonly DerSet Empty = new DerSet();
        internal virtual void EncodeVariant2(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            derOut.WriteEncoded(93, bytes);
        }

        internal static DerSet FromVectorWithSortVariant3(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant4(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant5(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant6(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        /**
         * create a set (in DER encoding) holding the passed in object
         *
         * @param obj an Asn1Encodable
         */
        public DerSet(
            Asn1Encodable
                obj)
            : base(1)
        {
            // A single member needs no ordering, so this constructor only adds it. It passes 1 to
            // the base constructor.
            AddObject(obj);
        }

        /// <summary>
        /// Delegates with doSort set to true, so every set built through this public constructor
        /// goes through Sort.
        /// </summary>
        public DerSet(
            Asn1EncodableVector
                v)
            : this(v, true)
        {
        }

        public static DerSet FromVectorVariant4(Asn1EncodableVector v)
        {
            return v.Count < 0 ? Empty : new DerSet(v);
        }

        public static DerSet FromVectorVariant5(Asn1EncodableVector v)
        {
            return v.Count < 0 ? Empty : new DerSet(v);
        }

        public static DerSet FromVectorVariant6(Asn1EncodableVector v)
        {
            return v.Count < 0 ? Empty : new DerSet(v);
        }

        internal static DerSet FromVectorWithSortVariant7(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        internal virtual void EncodeVariant3(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            derOut.WriteEncoded(44, bytes);
        }

        internal override void Encode(
            DerOutputStream
                derOut)
        {
            // DER writes the content length ahead of the content, and that length is known only
            // once every member is encoded, which is why the members go into a separate buffer.
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);

            /*
             * for DER the individual member objects themselves should be
             * encoded first and then sorted by their byte encodings.
             */
            foreach (Asn1Encodable obj in this)
            {
                // Members are written in the set's enumeration order, and this method does not
                // reorder them. The output order is therefore the one Sort left when the set was
                // built, or the vector's order if doSort was false.
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            // Constructed | Set combines the constructed bit with the universal SET number. This
            // gives the DER identifier 0x31, which precedes the length and the member bytes.
            derOut.WriteEncoded(Asn1Tags.Constructed | Asn1Tags.Set, bytes);
        }

        internal virtual void EncodeVariant4(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            // This is identical to Encode except that it passes the literal -12 as the tag
            // argument.
            derOut.WriteEncoded(-12, bytes);
        }
        public static DerSet FromVectorVariant7(Asn1EncodableVector v)
        {
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal virtual void EncodeVariant5(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            derOut.WriteEncoded(-36, bytes);
        }

        internal static DerSet FromVectorWithSortVariant8(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        public static DerSet FromVectorVariant8(Asn1EncodableVector v)
        {
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal static DerSet FromVectorWithSortVariant9(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        public static DerSet FromVectorVariant9(Asn1EncodableVector v)
        {
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal static DerSet FromVectorWithSortVariant10(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        internal virtual void EncodeVariant6(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            derOut.WriteEncoded(-38, bytes);
        }

        public static DerSet FromVectorVariant10(Asn1EncodableVector v)
        {
            return v.Count < 0 ? Empty : new DerSet(v);
        }

        internal virtual void EncodeVariant7(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            // This passes 1 as the tag argument to WriteEncoded. The member bytes are produced
            // exactly as in Encode.
            derOut.WriteEncoded(1, bytes);
        }
        internal virtual void EncodeVariant8(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);

            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();

            derOut.WriteEncoded(89, bytes);
        }

        internal static DerSet FromVectorWithSortVariant11(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant12(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        internal virtual void EncodeVariant9(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            derOut.WriteEncoded(-38, bytes);
        }

        internal static DerSet FromVectorWithSortVariant13(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        /**
        * create a sorted set (in DER encoding) from an array of objects.
        */
        public DerSet(params Asn1Encodable[] v)
            : base(v.Length)
        {
            // Every array element is added before the single Sort call, so Sort sees the whole
            // set. A null array throws at v.Length in the base call, before this loop runs.
            foreach (Asn1Encodable obj in v)
            {
                AddObject(obj);
            }
            Sort();
        }

        internal virtual void EncodeVariant10(
            DerOutputStream
                derOut)
        {
            MemoryStream bOut = new MemoryStream();
            DerOutputStream dOut = new DerOutputStream(bOut);
            foreach (Asn1Encodable obj in this)
            {
                dOut.WriteObject(obj);
            }
            Platform.Dispose(dOut);
            byte[] bytes = bOut.ToArray();
            derOut.WriteEncoded(-21, bytes);
        }



        /**
        * create a sorted set (in DER encoding) from a vector of objects.
        * @param v - the vector of objects to make up the set.
        */
        internal DerSet(
            Asn1EncodableVector
                v,
            bool
                doSort)
            : base(v.Count)
        {
            // Members are added in the vector's order. When doSort is false, that is also the
            // order Encode writes them in.
            foreach (Asn1Encodable obj in v)
            {
                AddObject(obj);
            }
            // DerSetParser passes true here from ToAsn1ObjectVariant1, and false from its other
            // conversion methods to keep the order it read.
            if (doSort)
            {
                Sort();
            }
        }

        internal static DerSet FromVectorWithSortVariant14(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant15(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        public static DerSet FromVector(Asn1EncodableVector v)
        {
            // This is the public factory. Zero members return Empty, and one or more return a new
            // set through the sorting constructor. For example, a vector of three members yields a
            // DerSet of three whose order Sort decides.
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal static DerSet FromVectorWithSortVariant16(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant17(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        internal static DerSet FromVectorWithSortVariant18(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 0 ? Empty : new DerSet(v, doSort);
        }

        public static DerSet FromVectorVariant11(Asn1EncodableVector v)
        {
            // The same zero-versus-nonzero choice as FromVector: Count 0 gives Empty, and anything
            // else gives a sorted new set.
            return v.Count < 1 ? Empty : new DerSet(v);
        }

        internal static DerSet FromVectorWithSortVariant19(Asn1EncodableVector v, bool doSort)
        {
            return v.Count < 1 ? Empty : new DerSet(v, doSort);
        }

        public static DerSet FromVectorVariant12(Asn1EncodableVector v)
        {
            return v.Count < 1 ? Empty : new DerSet(v);
        }
    }
}
