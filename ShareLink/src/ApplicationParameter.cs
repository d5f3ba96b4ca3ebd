/*
 * Builds a byte buffer of tag-length-value triplets. Each addAPPHeader call appends a tag byte, a
 * length byte and then len bytes taken from value. getAPPparam returns a copy of exactly the bytes
 * written so far. The nested constant classes supply the tag ids, the fixed lengths and the option
 * values used to fill these triplets. The buffer starts at 1000 bytes and grows only when a
 * triplet would not fit.
 */
using System;

public sealed class ApplicationParameter
{
    public static class TRIPLET_TAGID
    {
        public const byte ORDER_TAGID = 0x01;
        public const byte SEARCH_VALUE_TAGID = 0x02;
        public const byte SEARCH_ATTRIBUTE_TAGID = 0x03;
        public const byte MAXLISTCOUNT_TAGID = 0x04;
        public const byte LISTSTARTOFFSET_TAGID = 0x05;
        public const byte FILTER_TAGID = 0x06;
        public const byte FORMAT_TAGID = 0x07;
        public const byte PHONEBOOKSIZE_TAGID = 0x08;
        public const byte NEWMISSEDCALLS_TAGID = 0x09;
    }

    public static class TRIPLET_LENGTH
    {
        public const byte ORDER_LENGTH = 1;
        public const byte SEARCH_ATTRIBUTE_LENGTH = 1;
        public const byte MAXLISTCOUNT_LENGTH = 2;
        public const byte LISTSTARTOFFSET_LENGTH = 2;
        /// <summary>
        /// Eight bytes in total, written as two four-byte parts.
        /// </summary>
        public const byte FILTER_LENGTH = 4 + 4;
        public const byte FORMAT_LENGTH = 1;
        public const byte PHONEBOOKSIZE_LENGTH = 2;
        public const byte NEWMISSEDCALLS_LENGTH = 1;
    }

    public static class TRIPLET_VALUE
    {
        public static class FORMAT
        {
            public const byte VCARD_VERSION_21 = 0x00;
            public const byte VCARD_VERSION_30 = 0x01;
        }

        public static class ORDER
        {
            public const byte ORDER_BY_INDEX = 0x00;
            public const byte ORDER_BY_ALPHANUMERIC = 0x01;
            public const byte ORDER_BY_PHONETIC = 0x02;
        }
        
        public static class SEARCHATTRIBUTE
        {
            public const byte SEARCH_BY_NAME = 0x00;
            public const byte SEARCH_BY_NUMBER = 0x01;
            public const byte SEARCH_BY_SOUND = 0x02;
        }
    }
        
    /// <summary>
    /// mArray holds the triplets back to back; mLength is the number of bytes used and mMaxLength
    /// is the current capacity of mArray.
    /// </summary>
    private byte[] mArray;
    private int mLength;
    private int mMaxLength = 1000;


    public ApplicationParameter()
    {
        mArray = new byte[mMaxLength];
        mLength = 0;
    }

    public void addAPPHeader(byte tag, byte len, byte[] value)
    {
        byte[] grown;
        // When the array grows, it grows to the current length plus 2 plus four times len. That
        // always leaves room for this triplet's 2 + len bytes, even with len 0, e.g. from 999 used
        // with len 8 it becomes 1033.
        if (mLength + len + 2 > mMaxLength)
        {//更新mArray的大小
            grown = new byte[mLength + 2 + 4 * len];
            Array.Copy(mArray, 0, grown, 0, mLength);
            mArray = grown;
            mMaxLength = mLength + 2 + 4 * len;
        }
        // Layout per triplet is tag, len, then the value bytes. For example, ORDER_TAGID with
        // ORDER_LENGTH and value {ORDER_BY_ALPHANUMERIC} appends 01 01 01 and raises mLength by 3.
        mArray[mLength++] = tag;
        mArray[mLength++] = len;
        // Only the first len bytes of value are copied; value must hold at least len bytes or
        // Array.Copy throws.
        Array.Copy(value, 0, mArray, mLength, len);

        mLength += len;
    }

    public byte[] getAPPparam()
    {
        // The result is trimmed to mLength, so unused capacity is left out and later appends do
        // not change an array already returned.
        byte[] copy = new byte[mLength];

        Array.Copy(mArray, 0, copy, 0, mLength);
        return copy;
    }
}
