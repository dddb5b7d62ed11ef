using System.Linq;
using UnityEngine;

public static class ArrayExtensions
{
    /// <summary>
    /// Randoms the item.
    /// </summary>
    /// <returns>
    /// The item.
    /// </returns>
    /// <param name='array'>
    /// Array.
    /// </param>
    public static T RandomItem<T>(this T[] array)
    {
        // Random.Range with ints excludes the max, so every index is valid. An empty array throws.
        return array[Random.Range(0, array.Length)];
    }

    public static T RandomItem<T>(this System.Collections.Generic.List<T> list)
    {
        return list.Count == 0 ? default(T) : list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Randoms the array.
    /// </summary>
    /// <returns>
    /// The array.
    /// </returns>
    /// <param name='array'>
    /// Array.
    /// </param>
    /// <param name='count'>
    /// Count.
    /// </param>
    public static T[] RandomArray<T>(this T[] array, int count)
    {
        var result = new T[count];
        int distinct = array.Distinct().Count();
        for (int i = 0; i < count; i++)
        {
            // Items are unique only when count is less than the array length and an unused value
            // is left, since otherwise the loop could never end. Duplicate values in the source can
            // then repeat.
            if (count < array.Length && i < distinct)
            {
                T item = array.RandomItem();

                // Retries until an item not among those drawn so far is drawn.
                while (System.Array.IndexOf(result, item, 0, i) >= 0)
                    item = array.RandomItem();
                result[i] = item;
            }
            else
            {
                result[i] = array.RandomItem();
            }
        }
        return result;
    }

    /// <summary>
    /// Randoms the array.
    /// </summary>
    /// <returns>
    /// The array.
    /// </returns>
    /// <param name='array'>
    /// Array.
    /// </param>
    /// <param name='count'>
    /// Count.
    /// </param>
    /// <param name='canRepeat'>
    /// Can repeat.
    /// </param>
    public static T[] RandomArray<T>(this T[] array, int count, bool canRepeat)
    {
        var result = new T[count];
        int distinct = array.Distinct().Count();
        for (int i = 0; i < count; i++)
        {
            if (count < array.Length && i < distinct)
            {
                T item = array.RandomItem();
                // Same as the method above, but canRepeat = true skips the uniqueness retry.
                if (!canRepeat)
                    while (System.Array.IndexOf(result, item, 0, i) >= 0)
                        item = array.RandomItem();
                result[i] = item;
            }
            else
            {
                result[i] = array.RandomItem();
            }
        }
        return result;
    }

    public static bool Contains<T>(this T[] array, T obj)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // Null entries are skipped, so searching for null always returns false.
            if (array[i] != null && array[i].Equals(obj))
                return true;
        }
        return false;
    }

    public static Transform[] Childs(this Transform transform)
    {
        Transform[] childs = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            childs[i] = transform.GetChild(i);
        }
        return childs;
    }
}
