/*
 * Encodes and decodes messages by walking their descriptor at run time. CalculateSize and WriteTo
 * share one routine, Io, which runs the same field loop either counting bytes or writing them, so
 * the two always agree; One, Val and Wire handle a single value's tag and payload. MergeFrom reads
 * tags until the stream ends and dispatches each to a list, a map or a property, with Read and
 * Zero supplying decoded values and defaults. Merge, Clone, Equals and GetHashCode all go through
 * the encoded bytes.
 */
using System;
using System.Collections;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using WT = Google.Protobuf.WireFormat.WireType;

/// <summary>
/// Base of the messages without generated code: reads and writes protoc's wire format through the
/// message's descriptor (fields by number, default values left out, repeated scalars packed).
/// </summary>
public abstract class ProtoMessage<T> : IMessage<T> where T : ProtoMessage<T>, new()
{
    /// <summary>
    /// Parser builds empty T instances through the new() constraint and fills them with MergeFrom.
    /// </summary>
    public static MessageParser<T> Parser { get; } = new MessageParser<T>(() => new T());
    public abstract MessageDescriptor Descriptor { get; }

    public int CalculateSize() => Io(null);
    public void WriteTo(CodedOutputStream output) => Io(output);
    /// <summary>
    /// Merging another message goes through its bytes. Its non-default scalars overwrite ours, its
    /// list elements are appended, its map entries replace ours by key, and its message fields
    /// merge into ours.
    /// </summary>
    public void MergeFrom(T other) { if (other != null) MergeFrom(other.ToByteString().CreateCodedInput()); }
    /// <summary>
    /// Clone is a merge into a fresh T, so the copy shares no lists, maps or sub-messages with this
    /// one.
    /// </summary>
    public T Clone() { var c = new T(); c.MergeFrom((T)this); return c; }
    /// <summary>
    /// Two messages are equal exactly when they encode to the same bytes. So a field set to its
    /// default equals a field never set, and map entries compare in the order they are enumerated.
    /// </summary>
    public bool Equals(T other) => other != null && this.ToByteString().Equals(other.ToByteString());
    public override bool Equals(object other) => Equals(other as T);
    public override int GetHashCode() => this.ToByteString().GetHashCode();
    public override string ToString() => JsonFormatter.ToDiagnosticString(this);

    /// <summary>Writes to o, or only counts the bytes when o is null.</summary>
    int Io(CodedOutputStream o)
    {
        int n = 0;
        // InFieldNumberOrder makes the output ascend by field number, whatever order the
        // properties are declared in.
        foreach (var f in Descriptor.Fields.InFieldNumberOrder())
        {
            var v = f.Accessor.GetValue(this);
            // Four cases in order: maps with one entry per key; repeated varint and fixed fields
            // packed under one tag; repeated strings, bytes and messages with one tag per element
            // and always set, so empty elements keep the count; and single fields, skipped at
            // their default.
            if (f.IsMap)
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    // Key and value descriptors come from the map's entry type, where the key is
                    // field 1 and the value field 2.
                    FieldDescriptor kf = f.MessageType.FindFieldByNumber(1), vf = f.MessageType.FindFieldByNumber(2);
                    // The entry body is sized first with a null stream, because its length must be
                    // written before the key and value; default keys or values add nothing.
                    // Example: an int key 5 with an int value 0 gives a body of 2 bytes, the key
                    // tag plus varint 5.
                    int len = One(null, kf, e.Key) + One(null, vf, e.Value);
                    o?.WriteTag(f.FieldNumber, WT.LengthDelimited);
                    o?.WriteLength(len);
                    One(o, kf, e.Key); One(o, vf, e.Value);
                    n += CodedOutputStream.ComputeTagSize(f.FieldNumber) + CodedOutputStream.ComputeLengthSize(len) + len;
                }
            else if (f.IsRepeated && Wire(f.FieldType) != WT.LengthDelimited)
            {
                var l = (IList)v;
                // An empty list writes nothing, not even a tag with length 0.
                if (l.Count == 0) continue;
                int len = 0;
                // The packed length is the sum of the element sizes alone, since no per-element
                // tags are written.
                foreach (var x in l) len += Val(null, f.FieldType, x);
                o?.WriteTag(f.FieldNumber, WT.LengthDelimited);
                o?.WriteLength(len);
                foreach (var x in l) Val(o, f.FieldType, x);
                n += CodedOutputStream.ComputeTagSize(f.FieldNumber) + CodedOutputStream.ComputeLengthSize(len) + len;
            }
            else if (f.IsRepeated) foreach (var x in (IList)v) n += One(o, f, x, true);
            else n += One(o, f, v);
        }
        return n;
    }

    static int One(CodedOutputStream o, FieldDescriptor f, object v, bool always = false)
    {
        // Defaults are left out only for non-message fields. A non-null message field is written
        // even when empty, and a null value of any type is skipped.
        if (!always && (v == null || f.FieldType != FieldType.Message && v.Equals(Zero(f)))) return 0;
        o?.WriteTag(f.FieldNumber, Wire(f.FieldType));
        // Returns tag size plus payload size whether or not o is null, which keeps counting and
        // writing in step.
        return CodedOutputStream.ComputeTagSize(f.FieldNumber) + Val(o, f.FieldType, v);
    }

    static int Val(CodedOutputStream o, FieldType t, object v)
    {
        switch (t)
        {
            case FieldType.Double: o?.WriteDouble((double)v); return 8;
            case FieldType.Float: o?.WriteFloat((float)v); return 4;
            case FieldType.Int64: o?.WriteInt64((long)v); return CodedOutputStream.ComputeInt64Size((long)v);
            case FieldType.UInt64: o?.WriteUInt64((ulong)v); return CodedOutputStream.ComputeUInt64Size((ulong)v);
            case FieldType.Int32: o?.WriteInt32((int)v); return CodedOutputStream.ComputeInt32Size((int)v);
            case FieldType.Fixed64: o?.WriteFixed64((ulong)v); return 8;
            case FieldType.Fixed32: o?.WriteFixed32((uint)v); return 4;
            case FieldType.Bool: o?.WriteBool((bool)v); return 1;
            case FieldType.String: o?.WriteString((string)v); return CodedOutputStream.ComputeStringSize((string)v);
            // The Compute sizes for messages and strings include their length prefix, matching
            // what WriteMessage and WriteString emit.
            case FieldType.Message: o?.WriteMessage((IMessage)v); return CodedOutputStream.ComputeMessageSize((IMessage)v);
            case FieldType.Bytes: o?.WriteBytes((ByteString)v); return CodedOutputStream.ComputeBytesSize((ByteString)v);
            case FieldType.UInt32: o?.WriteUInt32((uint)v); return CodedOutputStream.ComputeUInt32Size((uint)v);
            case FieldType.SFixed32: o?.WriteSFixed32((int)v); return 4;
            case FieldType.SFixed64: o?.WriteSFixed64((long)v); return 8;
            case FieldType.SInt32: o?.WriteSInt32((int)v); return CodedOutputStream.ComputeSInt32Size((int)v);
            case FieldType.SInt64: o?.WriteSInt64((long)v); return CodedOutputStream.ComputeSInt64Size((long)v);
            // Enums arrive boxed as their CLR enum type; Convert.ToInt32 turns them into the
            // number written as a varint.
            case FieldType.Enum: o?.WriteEnum(Convert.ToInt32(v)); return CodedOutputStream.ComputeEnumSize(Convert.ToInt32(v));
        }
        // Field types with no case here, such as groups, end encoding with NotSupportedException.
        throw new NotSupportedException(t.ToString());
    }

    public void MergeFrom(CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 at the end of the stream, which ends the loop.
        while ((tag = input.ReadTag()) != 0)
        {
            var f = Descriptor.FindFieldByNumber(WireFormat.GetTagFieldNumber(tag));
            var wt = WireFormat.GetTagWireType(tag);
            // Unknown field numbers are skipped and not kept, so they are absent when the message
            // is encoded again.
            if (f == null) { input.SkipLastField(); continue; }
            var v = f.Accessor.GetValue(this);
            // A map entry must arrive length-delimited; a map field tagged with any other wire
            // type is skipped.
            if (f.IsMap && wt == WT.LengthDelimited)
            {
                FieldDescriptor kf = f.MessageType.FindFieldByNumber(1), vf = f.MessageType.FindFieldByNumber(2);
                // Key and value start at their defaults so an entry that omits either still yields
                // a pair. For a message value that default is a new instance that Read merges
                // into.
                object k = Zero(kf), x = Zero(vf);
                // The entry is read from its own stream over the entry bytes, so reading stops at
                // the entry's end.
                var e = input.ReadBytes().CreateCodedInput();
                uint t;
                while ((t = e.ReadTag()) != 0)
                    if (WireFormat.GetTagFieldNumber(t) == 1) k = Read(e, kf, k);
                    else if (WireFormat.GetTagFieldNumber(t) == 2) x = Read(e, vf, x);
                    else e.SkipLastField();
                ((IDictionary)v)[k] = x;
            }
            else if (f.IsRepeated && wt == WT.LengthDelimited && Wire(f.FieldType) != wt)
            {
                // Packed data: end is the absolute position just after the payload, and elements
                // are added until the stream reaches it. Example: at position 10, a length of 3
                // gives end 13.
                var end = input.ReadLength() + input.Position;
                while (input.Position < end) ((IList)v).Add(Read(input, f, null));
            }
            else if (f.IsMap || wt != Wire(f.FieldType)) input.SkipLastField();
            else if (f.IsRepeated) ((IList)v).Add(Read(input, f, null));
            else f.Accessor.SetValue(this, Read(input, f, v));
        }
    }

    static object Read(CodedInputStream i, FieldDescriptor f, object m)
    {
        switch (f.FieldType)
        {
            case FieldType.Double: return i.ReadDouble();
            case FieldType.Float: return i.ReadFloat();
            case FieldType.Int64: return i.ReadInt64();
            case FieldType.UInt64: return i.ReadUInt64();
            case FieldType.Int32: return i.ReadInt32();
            case FieldType.Fixed64: return i.ReadFixed64();
            case FieldType.Fixed32: return i.ReadFixed32();
            case FieldType.Bool: return i.ReadBool();
            case FieldType.String: return i.ReadString();
            // m is the field's current message, so repeated data for one field merges into the
            // same object instead of replacing it; a null current value gets a fresh instance from
            // Zero.
            case FieldType.Message: m ??= Zero(f); i.ReadMessage((IMessage)m); return m;
            case FieldType.Bytes: return i.ReadBytes();
            case FieldType.UInt32: return i.ReadUInt32();
            case FieldType.SFixed32: return i.ReadSFixed32();
            case FieldType.SFixed64: return i.ReadSFixed64();
            case FieldType.SInt32: return i.ReadSInt32();
            case FieldType.SInt64: return i.ReadSInt64();
            // Enum numbers are boxed as the field's CLR enum type so the accessor and the list can
            // store them; a number with no named member keeps its int value.
            case FieldType.Enum: return Enum.ToObject(f.EnumType.ClrType, i.ReadEnum());
        }
        throw new NotSupportedException(f.FieldType.ToString());
    }

    /// <summary>The default value of a field (a new message for message fields).</summary>
    static object Zero(FieldDescriptor f) => f.FieldType switch
    {
        FieldType.Message => Activator.CreateInstance(f.MessageType.ClrType),
        FieldType.Enum => Enum.ToObject(f.EnumType.ClrType, 0),
        FieldType.String => "",
        FieldType.Bytes => ByteString.Empty,
        FieldType.Bool => false,
        FieldType.Double => 0d,
        FieldType.Float => 0f,
        FieldType.Int64 or FieldType.SInt64 or FieldType.SFixed64 => 0L,
        FieldType.UInt64 or FieldType.Fixed64 => 0UL,
        FieldType.UInt32 or FieldType.Fixed32 => 0U,
        _ => 0,
    };

    /// <summary>
    /// MergeFrom and Io compare this with LengthDelimited to tell packed repeated fields apart.
    /// MergeFrom also skips any single field whose tag carries a wire type other than the one given
    /// here.
    /// </summary>
    static WT Wire(FieldType t) => t switch
    {
        FieldType.Double or FieldType.Fixed64 or FieldType.SFixed64 => WT.Fixed64,
        FieldType.Float or FieldType.Fixed32 or FieldType.SFixed32 => WT.Fixed32,
        FieldType.String or FieldType.Bytes or FieldType.Message => WT.LengthDelimited,
        _ => WT.Varint,
    };
}
