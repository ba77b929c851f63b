using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenratro.Data
{
    /// <summary>
    /// Fills the row members that [LinkTo] names from the id text of the member it stands on: the
    /// row of that id, or for a list the rows of comma-separated ids. Ids not in their table are
    /// left out, and members that are not rows (or lists of rows) are left to their own code.
    /// </summary>
    public static class ItemLinks
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly MethodInfo getById = typeof(IDataProvider).GetMethods()
            .First(m => m.Name == nameof(IDataProvider.Get) && m.GetParameters().Length == 1);

        public static void Resolve<T>(IEnumerable<T> rows, IDataProvider data) where T : Item
        {
            foreach (MemberInfo source in typeof(T).GetMembers(Members).Where(m => m.IsDefined(typeof(LinkToAttribute), true)))
            {
                MemberInfo target = typeof(T).GetMember(source.GetCustomAttribute<LinkToAttribute>(true).FieldName, Members).FirstOrDefault();
                Type type = target is FieldInfo f ? f.FieldType : (target as PropertyInfo)?.PropertyType;
                bool isList = type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
                Type rowType = isList ? type.GetGenericArguments()[0] : type;
                if (rowType == null || !typeof(Item).IsAssignableFrom(rowType))
                    continue;

                MethodInfo get = getById.MakeGenericMethod(rowType);
                foreach (T row in rows)
                {
                    if (!(Get(source, row) is string ids) || ids.Trim().Length == 0)
                        continue;
                    var found = ids.Split(',').Select(id => get.Invoke(data, new object[] { id.Trim() })).Where(x => x != null);
                    if (isList)
                    {
                        var list = (IList)Activator.CreateInstance(type);
                        foreach (object item in found)
                            list.Add(item);
                        Set(target, row, list);
                    }
                    else
                    {
                        Set(target, row, found.FirstOrDefault());
                    }
                }
            }
        }

        private static object Get(MemberInfo member, object row) => member is FieldInfo f ? f.GetValue(row) : ((PropertyInfo)member).GetValue(row);

        private static void Set(MemberInfo member, object row, object value)
        {
            if (member is FieldInfo f)
                f.SetValue(row, value);
            else
                ((PropertyInfo)member).SetValue(row, value);
        }
    }
}
