/*
 * Holds a block of tagged text and answers lookups on it. Initialize splits text into non-empty
 * lines and resets index, and every getter reads those lines, so it must run first. A line looks
 * like "tag:value" followed by further space-separated "key:value" tokens, and lines starting with
 * '-' belong to the tagged line above them. Get finds a tagged line, picks a token from it, strips
 * the prefix and converts the rest. GetObject and GetObjects copy a tagged line with its '-' lines
 * into new, already initialized Info objects that answer the same lookups.
 */
using UnityEngine;

[System.Serializable]
public class Info
{
    [TextArea(4, 16)]
    public string text;

    /// <summary>
    /// Current line for the sequential GetLine calls. GetObjects also starts its scan here and
    /// moves it forward.
    /// </summary>
    public int index;

    public TextAsset asset;
    
    public string[] lines;

    public string this[int lineIndex]
    {
        get
        {
            return lines[lineIndex];
        }
    }

    public void CreateFromTextAsset()
    {
        text = asset.text;
    }

    public void Initialize()
    {
        // Splitting on both '\n' and '\r' while dropping empty entries removes "\r\n" pairs and
        // blank lines alike, so "a\r\n\r\nb" gives ["a", "b"].
        lines = text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
        index = 0;
    }   

    public string GetLine()
    {
        return this[index];
    }

    public string GetLine(LineOption options)
    {
        // The line is read before index moves. Any option other than the two handled below leaves
        // index unchanged.
        string line = this[index];
        switch (options)
        {
            case LineOption.IncrementClamp:
                {
                    // With 3 lines, index 2 stays at 2, so the last line repeats.
                    index = System.Math.Min(lines.Length - 1, index + 1);
                }
                break;
            case LineOption.IncrementLoop:
                {
                    // With 3 lines, index 2 goes back to 0.
                    index = index + 1 > lines.Length - 1 ? 0 : index + 1;
                }
                break;
        }
        return line;
    }

    public string GetLine(string tag)
    {
        // Returns the whole first line that starts with "tag:", or null if none does.
        return GetProperty(lines, tag);
    }

    public T Get<T>( string tag)
    {
        return Get<T>(tag, tag);
    }

    /// <summary>
    /// For the line "weapon:2 fireRate:0.5 emit:3", Get&lt;float&gt;("weapon", "fireRate") finds
    /// the token "fireRate:0.5" and returns 0.5, while Get&lt;int&gt;("weapon", "weapon") returns
    /// 2.
    /// </summary>
    public T Get<T>(string tag, string propertyTag)
    {
        string line = GetLine(tag);
        string[] arr = line.Split(' ');
        string property = GetProperty(arr, propertyTag);
        property = RemoveTag(property, propertyTag);
        return Convert<T>(property);
    }

    public T GetFromLine<T>(string line, string tag)
    {
        string[] arr = line.Split(' ');
        string property = GetProperty(arr, tag);
        if (property == null)
            return default(T);

        property = RemoveTag(property, tag);
        return Convert<T>(property);
    }

    private T Convert<T>(string value)
    {
        System.Type type = typeof(T);

        // On a failed parse, TryParse writes the type's default into v, so "abc" yields 0 for int
        // or float and false for bool.
        if (type == typeof(int))
        {
            int v = -1;
            int.TryParse(value, out v);
            return (T)(object)v;
        }

        if (type == typeof(float))
        {
            float v = -1.0f;
            float.TryParse(value, out v);
            return (T)(object)v;
        }

        if (type == typeof(bool))
        {
            bool v = false;
            bool.TryParse(value, out v);
            return (T)(object)v;
        }

        // char.TryParse needs exactly one character: "x" gives 'x', while "xy" gives '\0'.
        if (type == typeof(char))
        {
            char v = '\0';
            char.TryParse(value, out v);
            return (T)(object)v;
        }

        // Any other T receives the raw string, which only a string or object T can hold.
        return (T)(object)value;
    }

    private string GetProperty(string[] array, string tag) {
        for (int i = 0; i < array.Length; i++)
        {
            // The colon must follow the tag directly, so tag "speed" does not match the token
            // "speedMax:3".
            if (!StartsWithTag(array[i], tag))
                continue;

            return array[i];
        }
        return null;
    }

    private int IndexOf(string[] array, string tag)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (!StartsWithTag(array[i], tag))
                continue;

            return i;
        }
        return -1;
    }

    private string RemoveTag(string property, string tag)
    {
        // Leading dashes are trimmed first, then every "tag:" is removed, so "-speed:2" becomes
        // "2".
        property = property.TrimStart('-');
        return Remove(property, string.Format("{0}:", tag));
    }

    private string Remove(string value, string remove)
    {
        return value.Replace(remove, string.Empty);
    }

    private string Tag(string value)
    {
        return string.Format("{0}:", value);
    }

    private bool StartsWithTag(string value, string tag)
    {
        return value.StartsWith(Tag(tag));
    }

    private bool StartsWith(string value, string with)
    {
        return value.StartsWith(with);
    }

    public int ObjectCount(string tag)
    {
        int count = 0;
        for (int i = 0;i < lines.Length;i++)
        {
            if (!lines[i].StartsWith(Tag(tag)))
                continue;

            count++;
        }
        return count;
    }

    /// <summary>
    /// Copies the first "tag:" line and the '-' lines right after it, without their leading '-', into a new
    /// Info, or null when no line has the tag.
    /// </summary>
    public Info GetObject(string tag)
    {
        Info info = new Info();
        int index = IndexOf(lines, tag);
        if (index == -1)
            return null;

        string line = string.Empty;
        bool found = false;
        for(int i = index;i < lines.Length;i++)
        {
            if (!found)
            {
                if (!StartsWithTag(lines[i], tag))
                    continue;

                line = lines[i];
                info.text += line + "\n";
                found = true;
            }
            else
            {
                if (!StartsWith(lines[i], "-"))
                    break;

                // Only one leading '-' is removed, so a "--x" line becomes "-x" in the copied Info
                // and still belongs to its own tagged line there.
                line = lines[i].Substring(1);
                info.text += line + "\n";
            }
        }
        info.Initialize();
        return info;
    }

    /// <summary>
    /// Compares the whole remainder after "tag:", so "enemy:2" matches withValue "2" only when
    /// nothing else follows on that line. Returns null when no line matches.
    /// </summary>
    public Info GetObject(string tag, string withValue)
    {
        string value = string.Empty;
        int index = -1;
        for (int i = 0; i < lines.Length; i++)
        {
            if (!StartsWithTag(lines[i], tag))
                continue;

            value = RemoveTag(lines[i], tag);
            if (value != withValue)
                continue;

            index = i;
            break;
        }
        if (index == -1)
            return null;

        Info info = new Info();
        string line = string.Empty;
        bool found = false;
        for (int i = index; i < lines.Length; i++)
        {
            if (!found)
            {
                if (!StartsWithTag(lines[i], tag))
                    continue;

                line = lines[i];
                info.text += line + "\n";
                found = true;
            }
            else
            {
                if (!StartsWith(lines[i], "-"))
                    break;

                line = lines[i].Substring(1);
                info.text += line + "\n";
            }
        }
        info.Initialize();
        return info;
    }

    public Info[] GetObjects(string tag)
    {
        Info[] array = new Info[ObjectCount(tag)];
        bool found = false;
        string line = string.Empty;
        for (int j = 0; j < array.Length; j++)
        {
            array[j] = new Info();
            found = false;
            for (int i = index; i < lines.Length; i++)
            {
                if (!found)
                {
                    if (StartsWithTag(lines[i], tag))
                    {
                        array[j].text += lines[i] + "\n";
                        found = true;
                    }
                }
                else
                {
                    if (!StartsWith(lines[i], "-"))
                        break;

                    line = lines[i].Substring(1);
                    array[j].text += line + "\n";
                }
                // A break skips this increment, which leaves index on the line that ended the
                // previous object.
                index = index + 1;
            }
            array[j].Initialize();
        }
        return array;
    }
}
