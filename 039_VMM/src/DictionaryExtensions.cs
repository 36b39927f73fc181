/*
 * Adds a Dictionary extension that deletes every entry whose value satisfies a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VMM
{
    public static class DictionaryExtensions
    {
        public static void RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dic,
                                                   Func<TValue, bool> predicate)
        {
            // Keys are collected with ToList first, because removing entries while enumerating the
            // dictionary would throw.
            var keys = dic.Keys.Where(k => predicate(dic[k])).ToList();
            foreach (var key in keys)
            {
                dic.Remove(key);
            }
        }
    }
}
