using System;

namespace LORNEVEX.Shared.Air
{
    /// <summary>
    /// A Firestore string value: { "stringValue": v }.
    /// </summary>
    public class ObjectValue<T>
    {
        public ObjectValue(T value)
        {
            stringValue = value;
        }

        public T stringValue { get; set; }
    }

    public class Content<T> : ObjectValue<T>
    {
        public Content(T value) : base(value) { }
    }

    public class FFSVString<T> : ObjectValue<T>
    {
        public FFSVString(T value) : base(value) { }
    }

    /// <summary>
    /// A field reference: { "fieldPath": name }.
    /// </summary>
    public class FSVString<T>
    {
        public FSVString(T fieldPath)
        {
            this.fieldPath = fieldPath;
        }

        public T fieldPath { get; set; }
    }

    /// <summary>
    /// { "collectionId": name }.
    /// </summary>
    public class FFromField<T>
    {
        public FFromField(T collectionId)
        {
            this.collectionId = collectionId;
        }

        public T collectionId { get; set; }
    }

    /// <summary>
    /// { "field": ..., "op": ..., "value": ... }.
    /// </summary>
    public class FFilterField<TField, TOp, TValue>
    {
        public FFilterField(TField field, TOp op, TValue value)
        {
            this.field = field;
            this.op = op;
            this.value = value;
        }

        public TField field { get; set; }

        public TOp op { get; set; }

        public TValue value { get; set; }
    }

    /// <summary>
    /// The where clause: { "fieldFilter": filter }.
    /// </summary>
    public class FCompositeField<T>
    {
        public FCompositeField(T fieldFilter)
        {
            this.fieldFilter = fieldFilter;
        }

        public T fieldFilter { get; set; }
    }

    /// <summary>
    /// The structured query: { "where": ..., "from": ... }.
    /// </summary>
    public class FFieldWrap<TWhere, TFrom>
    {
        public FFieldWrap(TWhere where, TFrom from)
        {
            this.where = where;
            this.from = from;
        }

        public TWhere where { get; set; }

        public TFrom from { get; set; }
    }

    /// <summary>
    /// The runQuery body: { "structuredQuery": query }.
    /// </summary>
    public class FQueryWrap<T>
    {
        public FQueryWrap(T structuredQuery)
        {
            this.structuredQuery = structuredQuery;
        }

        public T structuredQuery { get; set; }
    }

    /// <summary>
    /// The user profile document; the tuple holds contact number, first name, surname, industry,
    /// uid and email, in that order.
    /// </summary>
    public class UpdateUserInfoRequest
    {
        public UpdateUserInfoRequest(Tuple<Content<string>, Content<string>, Content<string>, Content<string>, Content<string>, Content<string>> user)
        {
            fields = new
            {
                contactNum = user.Item1,
                firstname = user.Item2,
                surname = user.Item3,
                industry = user.Item4,
                uid = user.Item5,
                email = user.Item6
            };
        }

        public object fields { get; set; }
    }
}
