// Stand-in for the Bmob backend SDK (cn.bmob.*, as YXPlatFormTable.cs uses it), not the SDK: no network, no account.
// Tables live in memory for the run (cn.bmob.tools.BmobMemoryStore); Create/Find/Get/Update answer their callbacks at
// once from them, with a BmobException for a row that does not exist.
using System;
using System.Collections.Generic;
using cn.bmob.exception;
using cn.bmob.http;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.tools;

namespace cn.bmob.http
{
    public delegate void BmobCallback<T>(T response, BmobException exception);
}

namespace cn.bmob.exception
{
    public class BmobException : Exception
    {
        public BmobException(string message) : base(message) { }
    }
}

namespace cn.bmob.response
{
    public class CreateCallbackData { public string objectId, createdAt; }
    public class UpdateCallbackData { public string updatedAt; }
    public class QueryCallbackData<T> { public List<T> results = new List<T>(); public int count; }
}

namespace cn.bmob.io
{
    public class BmobBoolean
    {
        public readonly bool Get;
        public BmobBoolean(bool value) { Get = value; }
        public static implicit operator BmobBoolean(bool value) { return new BmobBoolean(value); }
        public override string ToString() { return Get ? "true" : "false"; }
    }

    public class BmobInt
    {
        public readonly int Get;
        public BmobInt(int value) { Get = value; }
        public static implicit operator BmobInt(int value) { return new BmobInt(value); }
        public override string ToString() { return Get.ToString(); }
    }

    /// <summary>A row's fields, read by BmobTable.readFields.</summary>
    public class BmobInput
    {
        readonly Dictionary<string, object> fields;
        public BmobInput(Dictionary<string, object> fields) { this.fields = fields; }
        object Field(string name) { object v; fields.TryGetValue(name, out v); return v; }
        public string getString(string name) { object v = Field(name); return v == null ? null : v.ToString(); }
        public BmobBoolean getBoolean(string name) { object v = Field(name); return v is bool ? new BmobBoolean((bool)v) : v as BmobBoolean; }
        public BmobInt getInt(string name) { object v = Field(name); return v is int ? new BmobInt((int)v) : v as BmobInt; }
    }

    /// <summary>The fields a BmobTable.write puts, in order.</summary>
    public class BmobOutput
    {
        public readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public void Put(string name, object value) { fields[name] = value; }
    }

    public class BmobTable
    {
        public string objectId { get; set; }
        public string createdAt { get; set; }
        public string updatedAt { get; set; }
        public virtual void readFields(BmobInput input)
        {
            objectId = input.getString("objectId");
            createdAt = input.getString("createdAt");
            updatedAt = input.getString("updatedAt");
        }
        public virtual void write(BmobOutput output, bool all) { }
    }

    /// <summary>A query over a whole table; Count() also asks for the number of rows.</summary>
    public class BmobQuery
    {
        public bool count { get; private set; }
        public void Count() { count = true; }
    }
}

namespace cn.bmob.tools
{
    /// <summary>The in-memory tables: table name to rows (field name to value, with objectId/createdAt/updatedAt).</summary>
    public static class BmobMemoryStore
    {
        public static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
        static int nextId;

        public static List<Dictionary<string, object>> Table(string name)
        {
            List<Dictionary<string, object>> t;
            if (!tables.TryGetValue(name, out t)) tables[name] = t = new List<Dictionary<string, object>>();
            return t;
        }

        public static Dictionary<string, object> Row(string table, string objectId)
        {
            return Table(table).Find(r => (string)r["objectId"] == objectId);
        }

        public static string NewId() { return (++nextId).ToString("x10"); }
        public static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
    }
}

namespace cn.bmob.json
{
    public class JsonAdapter
    {
        public static readonly JsonAdapter JSON = new JsonAdapter();

        /// <summary>Indented JSON of obj; a BmobTable is written through its write(...) fields.</summary>
        public string ToDebugJsonString(object obj)
        {
            BmobTable table = obj as BmobTable;
            if (table == null) return System.Text.Json.JsonSerializer.Serialize(obj);
            BmobOutput o = new BmobOutput();
            o.Put("objectId", table.objectId);
            table.write(o, true);
            Dictionary<string, object> plain = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> kv in o.fields)
                plain[kv.Key] = kv.Value is BmobBoolean ? ((BmobBoolean)kv.Value).Get : kv.Value is BmobInt ? ((BmobInt)kv.Value).Get : kv.Value;
            return System.Text.Json.JsonSerializer.Serialize(plain, new System.Text.Json.JsonSerializerOptions { WriteIndented = true });
        }
    }
}

namespace cn.bmob.api
{
    public class BmobUnity : UnityEngine.MonoBehaviour
    {
        public void Create(string tableName, BmobTable data, BmobCallback<CreateCallbackData> callback)
        {
            BmobOutput o = new BmobOutput();
            data.write(o, true);
            Dictionary<string, object> row = o.fields;
            row["objectId"] = BmobMemoryStore.NewId();
            row["createdAt"] = row["updatedAt"] = BmobMemoryStore.Now();
            BmobMemoryStore.Table(tableName).Add(row);
            data.objectId = (string)row["objectId"];
            data.createdAt = (string)row["createdAt"];
            if (callback != null) callback(new CreateCallbackData { objectId = data.objectId, createdAt = data.createdAt }, null);
        }

        public void Find<T>(string tableName, BmobQuery query, BmobCallback<QueryCallbackData<T>> callback) where T : BmobTable, new()
        {
            QueryCallbackData<T> data = new QueryCallbackData<T>();
            foreach (Dictionary<string, object> row in BmobMemoryStore.Table(tableName)) data.results.Add(Read<T>(row));
            if (query != null && query.count) data.count = data.results.Count;
            if (callback != null) callback(data, null);
        }

        public void Get<T>(string tableName, string objectId, BmobCallback<T> callback) where T : BmobTable, new()
        {
            Dictionary<string, object> row = BmobMemoryStore.Row(tableName, objectId);
            if (callback == null) return;
            if (row == null) callback(null, new BmobException("object not found for objectId " + objectId));
            else callback(Read<T>(row), null);
        }

        /// <summary>Overwrites the row's fields with those data writes.</summary>
        public void Update(string tableName, string objectId, BmobTable data, BmobCallback<UpdateCallbackData> callback)
        {
            Dictionary<string, object> row = BmobMemoryStore.Row(tableName, objectId);
            if (row == null)
            {
                if (callback != null) callback(null, new BmobException("object not found for objectId " + objectId));
                return;
            }
            BmobOutput o = new BmobOutput();
            data.write(o, false);
            foreach (KeyValuePair<string, object> kv in o.fields) row[kv.Key] = kv.Value;
            row["updatedAt"] = BmobMemoryStore.Now();
            if (callback != null) callback(new UpdateCallbackData { updatedAt = (string)row["updatedAt"] }, null);
        }

        static T Read<T>(Dictionary<string, object> row) where T : BmobTable, new()
        {
            T t = new T();
            t.readFields(new BmobInput(row));
            return t;
        }
    }
}
