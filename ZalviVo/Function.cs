using ZalviVo.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace ZalviVo
{
    public class Function
    {
        /// <summary>
        /// MaxValue stands for an over-range reading and MinValue for an empty one;
        /// IsValidMeasValue and IsValid reject both.
        /// </summary>
        public const float MeasOverF = float.MaxValue;
        public const float MeasEmptyF = float.MinValue;
        public const double MeasOver = double.MaxValue;
        public const double MeasEmpty = double.MinValue;

        // ファイルの属性を取得する
        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(
            string pszPath,
            UInt32 dwFileAttributes,
            ref SHFILEINFO psfi,
            UInt32 cbSizeFileInfo,
            UInt32 uFlags);

        // アイコンハンドルを破棄する
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// SHGFI_ICON makes SHGetFileInfo fill hIcon, and since SHGFI_LARGEICON is 0, passing
        /// SHGFI_ICON alone asks for the large icon.
        /// </summary>
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;

        /// <summary>
        /// Field order and the fixed inline string sizes of 260 and 80 characters set the marshaled
        /// size passed to SHGetFileInfo as cbSizeFileInfo.
        /// </summary>
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Must be set before any parameterless Assembly* overload is called; those overloads and
        /// PathTempDir read it.
        /// </summary>
        public static Assembly AppAssembly { get; set; }
        // アプリケーションのタイトル
        public static string AssemblyTitle()
        {
            return AssemblyTitle(AppAssembly);
        }
        public static string AssemblyTitle(Assembly element)
        {
            AssemblyTitleAttribute att = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(element, typeof(AssemblyTitleAttribute));
            return att.Title;
        }

        // アプリケーションの製品名
        public static string AssemblyProduct()
        {
            return AssemblyProduct(AppAssembly);
        }
        public static string AssemblyProduct(Assembly element)
        {
            AssemblyProductAttribute att = (AssemblyProductAttribute)Attribute.GetCustomAttribute(element, typeof(AssemblyProductAttribute));
            return att.Product;
        }

        // アプリケーションの著作権情報
        public static string AssemblyCopyright()
        {
            return AssemblyCopyright(AppAssembly);
        }
        public static string AssemblyCopyright(Assembly element)
        {
            AssemblyCopyrightAttribute att = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(element, typeof(AssemblyCopyrightAttribute));
            return att.Copyright;
        }

        // アプリケーションのアイコン情報
        public static Icon AssemblyIcon()
        {
            return AssemblyIcon(AppAssembly);
        }
        public static Icon AssemblyIcon(Assembly element)
        {
            SHFILEINFO shfile = new SHFILEINFO();
            // A non-zero return means success. On failure the generic application icon is returned
            // instead.
            if (SHGetFileInfo(element.Location, 0, ref shfile,
                (UInt32)Marshal.SizeOf(shfile), SHGFI_ICON) != IntPtr.Zero)
            {
                // Icon.FromHandle does not own the handle, so a clone is taken first, and the
                // native handle is then freed with DestroyIcon.
                Icon icon = (Icon)Icon.FromHandle(shfile.hIcon).Clone();
                DestroyIcon(shfile.hIcon);
                return icon;
            }
            return SystemIcons.Application;
        }

        // アプリケーションのVersion
        public static Version AssemblyVersion()
        {
            return AssemblyVersion(AppAssembly);
        }
        public static Version AssemblyVersion(Assembly element)
        {
            return element.GetName().Version;
        }

        // アプリケーションのGuid
        public static Guid AssemblyGuid()
        {
            return AssemblyGuid(AppAssembly);
        }
        public static Guid AssemblyGuid(Assembly element)
        {
            GuidAttribute att = (GuidAttribute)Attribute.GetCustomAttribute(element, typeof(GuidAttribute));
            return new Guid(att.Value);
        }

        // アプリケーションのPath
        public static string AssemblyPath()
        {
            return AssemblyPath(AppAssembly);
        }
        public static string AssemblyPath(Assembly element)
        {
            return element.Location;
        }

        // アプリケーションのZalviVo情報
        public static Assembly AssemblyZalviVo()
        {
            // Returns the assembly holding this helper code, which can differ from the application
            // assembly stored in AppAssembly.
            return Assembly.GetExecutingAssembly();
        }

        // AppDataのPath
        public static string PathAppData
        {
            get
            {
                // Built by joining strings with backslashes under a fixed subfolder of local
                // application data; the last part comes from the running application's product
                // name.
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                    @"\YamaishiSoftware\" + Application.ProductName;
            }
        }

        // AppFileのPath
        public static string PathAppFile
        {
            get
            {
                return PathAppData + @"\" + Application.ProductName + ".bin";
            }
        }

        // ドキュメントフォルダのPath
        public static string PathDocument
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + Application.ProductName;
            }
        }

        // 一時フォルダのPath
        public static string PathTempDir
        {
            get
            {
                // GetTempPath ends with a separator, so appending the GUID gives a folder unique
                // to the application assembly.
                return System.IO.Path.GetTempPath() + AssemblyGuid().ToString();
            }
        }

        // データ収録ファイルのPath
        public static string PathMeasDataDir
        {
            get
            {
                return PathTempDir + @"\MeasurData";
            }
        }

        // 管理者権限かどうかチェック
        public static bool IsAdmin
        {
            get
            {
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        // 文字列の配置
        public static StringFormat FormatLeft
        {
            get
            {
                // Each getter returns a new StringFormat, which the caller owns and may dispose.
                return new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
            }
        }
        public static StringFormat FormatCenter
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            }
        }
        public static StringFormat FormatRight
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            }
        }
        public static StringFormat FormatTopRight
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Near };
            }
        }
        public static StringFormat FormatBottomRight
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Far };
            }
        }
        public static StringFormat FormatTopLeft
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
            }
        }
        public static StringFormat FormatBottomLeft
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Far };
            }
        }
        public static StringFormat FormatTopCenter
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near };
            }
        }
        public static StringFormat FormatBottomCenter
        {
            get
            {
                return new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far };
            }
        }

        /// <summary>
        /// MiddleLeft and any value not listed fall to the default, left and vertically centred.
        /// </summary>
        public static StringFormat GetStringFormat(DataGridViewContentAlignment dgvAlignment)
        {
            switch (dgvAlignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                    return FormatTopLeft;

                case DataGridViewContentAlignment.TopCenter:
                    return FormatTopCenter;

                case DataGridViewContentAlignment.TopRight:
                    return FormatTopRight;

                case DataGridViewContentAlignment.MiddleCenter:
                    return FormatCenter;

                case DataGridViewContentAlignment.MiddleRight:
                    return FormatRight;

                case DataGridViewContentAlignment.BottomLeft:
                    return FormatBottomLeft;

                case DataGridViewContentAlignment.BottomCenter:
                    return FormatBottomCenter;

                case DataGridViewContentAlignment.BottomRight:
                    return FormatBottomRight;

                default:
                    return FormatLeft;
            }
        }

        /// <summary>
        /// Conversion goes through the TypeConverter registered for T, so it works for any type
        /// that has one, enums and primitives included.
        /// </summary>
        public static String ConvertToString<T>(T value)
        {
            return TypeDescriptor.GetConverter(typeof(T)).ConvertToString(value);
        }

        public static T ConvertFromString<T>(string value)
        {
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
        }

        public static string ConvertSafePath(string path)
        {
            // Strips the characters Windows forbids in file names, separators included, so the
            // result is a single name and never a path: "a/b:c" becomes "abc".
            string[] delMarks = new string[] { @"\", "/", ":", "*", "?", "\"", "<", ">", "|" };
            foreach (var mark in delMarks)
            {
                path = path.Replace(mark, string.Empty);
            }
            return path;
        }

        /// <summary>
        /// Accepts the corners in any order and always gives a non-negative width and height: (5,2)
        /// and (1,7) give X 1, Y 2, width 4, height 5.
        /// </summary>
        public static Rectangle PointToRect(Point pos1, Point pos2)
        {
            Rectangle rect = new Rectangle();
            if (pos1.X > pos2.X)
            {
                rect.X = pos2.X;
                rect.Width = pos1.X - pos2.X;
            }
            else
            {
                rect.X = pos1.X;
                rect.Width = pos2.X - pos1.X;
            }
            if (pos1.Y > pos2.Y)
            {
                rect.Y = pos2.Y;
                rect.Height = pos1.Y - pos2.Y;
            }
            else
            {
                rect.Y = pos1.Y;
                rect.Height = pos2.Y - pos1.Y;
            }
            return rect;
        }

        public static double Pythagorean(PointF pos1, PointF pos2)
        {
            return Math.Sqrt((pos1.X - pos2.X) * (pos1.X - pos2.X) + (pos1.Y - pos2.Y) * (pos1.Y - pos2.Y));
        }

        // IPアドレスの正当性チェック（255.255.255.255 を OK として判定する）
        public static bool IsSafeIPText(Control ctrl)
        {
            return IsSafeIPText(ctrl.Text);
        }
        /// <summary>
        /// Needs exactly four dot-separated parts, each parsing to 0..255. A non-number, an empty
        /// part or null input throws inside the try and gives false. int.Parse also accepts
        /// surrounding spaces or a leading sign, so " 1" or "+1" pass.
        /// </summary>
        public static bool IsSafeIPText(String input)
        {
            try
            {
                string[] stArray = input.Split('.');
                if (stArray.Length != 4)
                {
                    return false;
                }
                foreach (var st in stArray)
                {
                    int num = int.Parse(st);
                    if (num < 0 || 255 < num)
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static void SetAppTitle(Form form, string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                // The title comes from the form's own assembly, not AppAssembly, followed by the
                // file name only, without its folder.
                form.Text = string.Format("{0} - {1}",
                    AssemblyTitle(Assembly.GetAssembly(form.GetType())),
                    System.IO.Path.GetFileName(filePath));
            }
            else
            {
                form.Text = AssemblyTitle(Assembly.GetAssembly(form.GetType()));
            }
        }

        public static void SetAppProduct(Form form, string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                form.Text = string.Format("{0} - {1}",
                    AssemblyProduct(Assembly.GetAssembly(form.GetType())),
                    System.IO.Path.GetFileName(filePath));
            }
            else
            {
                form.Text = AssemblyProduct(Assembly.GetAssembly(form.GetType()));
            }
        }

        public static void SetAppIcon(Form form)
        {
            form.Icon = AssemblyIcon(Assembly.GetAssembly(form.GetType()));
        }

        // 補色
        public static Color ComplementaryColor(Color color)
        {
            // Each channel becomes max + min minus itself: (200,100,50) has max 200 and min 50, so
            // the sum 250 gives (50,150,200).
            int max = Math.Max(Math.Max(color.R, color.G), color.B);
            int min = Math.Min(color.R, color.G);
            min = Math.Min(min, color.B);
            int sum = max + min;
            return Color.FromArgb(sum - color.R, sum - color.G, sum - color.B);
        }

        // 文字色
        public static Color CreateForeColor(Color back)
        {
            // https://ja.wikipedia.org/wiki/RGB
            double lum = (back.R * 299 + back.G * 587 + back.B * 114) / 1000.0;
            // Weighted luminance on a 0..255 scale; anything brighter than half gets black text.
            // Yellow (255,255,0) gives 225.93, so black.
            return lum > 255 / 2.0 ? Color.Black : Color.White;
        }

        // 文字列比較
        public static int CompareString(string surStr, string dstStr)
        {
            // 末尾の数値部分を除外する
            int surPos = -1;
            // The trailing run of ASCII digits is cut off each string, so "ch10" splits into "ch"
            // and "10".
            string surName = string.Empty;
            for (int i = surStr.Length - 1; i >= 0; i--)
            {
                if (surStr[i] < '0' || surStr[i] > '9')
                {
                    break;
                }
                surPos = i;
            }
            if (surPos >= 0)
            {
                surName = surStr.Substring(surPos);
                surStr = surStr.Remove(surPos);
            }
            int dstPos = -1;
            string dstName = string.Empty;
            for (int i = dstStr.Length - 1; i >= 0; i--)
            {
                if (dstStr[i] < '0' || dstStr[i] > '9')
                {
                    break;
                }
                dstPos = i;
            }
            if (dstPos >= 0)
            {
                dstName = dstStr.Substring(dstPos);
                dstStr = dstStr.Remove(dstPos);
            }
            // With equal prefixes and digits on both sides the numbers decide, so "ch9" sorts
            // before "ch10" (9 - 10 = -1). The result is the difference, not just -1, 0 or 1.
            if (surStr == dstStr)
            {
                if (!string.IsNullOrEmpty(surName) && !string.IsNullOrEmpty(dstName))
                {
                    return int.Parse(surName) - int.Parse(dstName);
                }
            }
            // Otherwise only the prefixes are compared, culture-sensitively, so "ch" and "ch1"
            // compare equal, as do "a1" and "a".
            return String.Compare(surStr, dstStr);
        }

        // 関数エラー
        public static Exception ErrFunction(string name)
        {
            // The message text comes from resources, with the name inserted into the format
            // string.
            return new Exception(string.Format(Resources.ErrFunction, name));
        }

        // コマンドエラー
        public static Exception ErrCommand(string command, string response)
        {
            return new Exception(string.Format(Resources.ErrCommand, command) + "\r\n" + response);
        }

        // USBエラー
        public static Exception ErrUsbResult(string command, int result)
        {
            return new Exception(string.Format(Resources.ErrUsbResult, command, result));
        }

        // ファームバージョン変換
        public static Version ComvertFWVersion(string value)
        {
            try
            {
                // Takes the four characters after the first "VER" (any case), puts a dot after the
                // third and turns a trailing letter A, B, ... into 1, 2, ...: "VER123B" becomes
                // "123.B", then "123.2". Input that does not fit throws and gives null.
                value = value.Substring(value.ToUpper().IndexOf("VER") + 3, 4);
                char[] array = value.Insert(3, ".").ToArray();
                array[4] = (char)('1' + array[4] - 'A');
                return new Version(new string(array));
            }
            catch (Exception)
            {
                return null;
            }
        }

        // MeasDataの値かどうかチェックする処理
        public static bool IsValidMeasValue(float value)
        {
            return (value != MeasOverF && value != MeasEmptyF);
        }

        // structの値かどうかチェックする処理
        public static bool IsValid(int value)
        {
            // Int32 fields use MaxValue or MinValue as their unset marker; the other overloads
            // follow the same rule for their types.
            return (value != int.MaxValue && value != int.MinValue);
        }
        public static bool IsValid(double value)
        {
            return (value != MeasOver && value != MeasEmpty);
        }
        public static bool IsValid(DateTime value)
        {
            return (value != DateTime.MaxValue && value != DateTime.MinValue);
        }
        public static bool IsValid(TimeSpan value)
        {
            return (value != TimeSpan.MaxValue && value != TimeSpan.MinValue);
        }
        public static Enum StringToEnum(string text, Type type)
        {
            int i;
            // Linear search in declaration order for the member whose StringValueAttribute equals
            // the text exactly; the first match wins, and no match throws with the method name and
            // text.
            Array objs = Enum.GetValues(type);
            for (i = 0; i < objs.Length; i++)
            {
                Enum obj = (Enum)objs.GetValue(i);
                if (text == obj.GetStringValue())
                {
                    return obj;
                }
            }
            throw new Exception("Error : " + MethodBase.GetCurrentMethod().Name + " " + text);
        }

        // Read
        public static T ReadBlock<T>(BinaryReader binReader)
        {
            // Reads exactly the marshaled size of T and rebuilds the struct from those bytes; the
            // finally block frees the unmanaged buffer even when marshaling fails. A short read
            // leaves fewer bytes than size, and the copy then throws.
            int size = Marshal.SizeOf(typeof(T));
            IntPtr intPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(binReader.ReadBytes(size), 0, intPtr, size);
                return (T)Marshal.PtrToStructure(intPtr, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(intPtr);
            }
        }

        // Write
        public static void WriteBlock<T>(BinaryWriter binWriter, T value)
        {
            // Uses the same marshaled layout as ReadBlock, so a value written here reads back with
            // ReadBlock<T>.
            int size = Marshal.SizeOf(typeof(T));
            IntPtr intPtr = Marshal.AllocHGlobal(size);
            byte[] byteArray = new byte[size];
            Marshal.StructureToPtr(value, intPtr, false);
            Marshal.Copy(intPtr, byteArray, 0, size);
            Marshal.FreeHGlobal(intPtr);
            binWriter.Write(byteArray);
        }

        public static int CompareDate(DateTime t1, DateTime t2)
        {
            // Only the date parts are compared; the time of day is ignored.
            return DateTime.Compare(t1.Date, t2.Date);
        }

        public static int CompareTime(DateTime t1, DateTime t2)
        {
            // Only the time of day is compared; the dates are ignored.
            return TimeSpan.Compare(t1.TimeOfDay, t2.TimeOfDay);
        }

        public static DateTime DateTimeCombine(DateTime date, DateTime time)
        {
            // Adds the time-of-day ticks of the second value to the midnight of the first; the
            // result has an unspecified DateTimeKind.
            return new DateTime(date.Date.Ticks + time.TimeOfDay.Ticks);
        }

        /// <summary>
        /// 指定されたRadioButtonをチェックOn/チェックOff
        /// </summary>
        public static void RadioChecked(int num, RadioButton[] radios)
        {
            // An index past the end unchecks every button; otherwise only the chosen one is set to
            // checked here.
            if (radios.Length <= num)
            {
                for (int i = 0; i < radios.Length; i++)
                {
                    radios[i].Checked = false;
                }
            }
            else
            {
                radios[num].Checked = true;
            }
        }

        /// <summary>
        /// Listの重複を削除（最後の要素を残す）
        /// </summary>
        public static void DellDuplicate(List<int> list)
        {
            // Removes an item whenever a later copy exists, so each value keeps its last position:
            // [1,2,1,3] becomes [2,1,3]. The index does not move after a removal, because the next
            // item has shifted into it.
            int index = 0;
            while (index < list.Count)
            {
                int last = list.FindLastIndex(find => find == list[index]);
                if (last == index)
                {
                    index++;
                    continue;
                }
                list.RemoveAt(index);
            }
        }

        public static long ToLong(int upper, int lower)
        {
            unchecked
            {
                // The lower half is cast to uint so a negative value does not sign-extend over the
                // upper bits: upper 1 and lower -1 give 0x1FFFFFFFF.
                return ((long)upper << 32) | (uint)lower;
            }
        }

        public static int GetUpperInt(long value)
        {
            return (int)(value >> 32);
        }

        public static int GetLowerInt(long value)
        {
            // The mask keeps the low 32 bits, and in an unchecked context the cast back restores
            // negatives, so 0xFFFFFFFF becomes -1.
            return (int)(value & 0xFFFFFFFF);
        }
    }
}
