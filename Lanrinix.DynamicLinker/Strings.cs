using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanrinix.DynamicLinker
{
    /// <summary>
    /// These helpers build addresses and formula fragments from 1-based row and column numbers.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Создает номер строки/колонки
        /// </summary>
        /// <param name="str">Первый аргумент функции формула</param>
        /// <param name="curPos">Номер ряда</param>
        /// <returns></returns>
        public static int MakeNum(string str, int curPos)
        {
            //Массив в пять символов для создания номера строки/колонки
            var tempWord = new char[5];
            // A single character such as "R" or "C" means the current position, so curPos is
            // returned unchanged.
            if (str.Length == 1) //Если номер состоит из одного символа, то каждый последующий ряд "сдвигается" на один символ
                return curPos;
            // An absolute form such as "R12" copies everything after the first character, and the
            // result is the number itself. For example, "R12" gives 12.
            if (str[1] != '[') //Если после первого символа нет считалки, то просто возвращаем разницу между цифрами
            {
                // The buffer is five characters long, so a number longer than five characters
                // throws. Unused slots remain '\0' in the string passed to Convert.ToInt32.
                str.CopyTo(1, tempWord, 0, str.Length - 1); //Не считая первого символа (номер строки/колонки)
                var number = new string(tempWord);//Тут как раз формируем номер строки. Пишем в нее содержимое массива с нужной длиной
                return Convert.ToInt32(number);
            }
            //Делаем тоже самое. Только так, чтобы считать номер и сразу же его прибавить
            str.CopyTo(2, tempWord, 0, str.Length - 3);
            // A relative form such as "R[-2]" drops the letter, the bracket and the last
            // character, and the offset is added to curPos. For example, "R[-2]" with curPos 10
            // gives 8.
            var newNumber = new string(tempWord);//Тут как раз формируем номер строки. Ему присваивается темная лошадка
            return curPos + Convert.ToInt32(newNumber);
        }
		
		/// <summary>
        /// Конвертер путей. Ставит file:///. При работе с файловоц системой необходим.
        /// </summary>
        public static string PathConverter(string file)
        {
            file = file.Replace("\\", "/");
            return "file:///" + file;
        }

        /// <summary>
        /// Замена символов в строке. Приходится оборачивать из-за проблем, когда input==null
        /// </summary>
        /// <param name="input">Строка-источник</param>
        /// <param name="from">Что заменяем</param>
        /// <param name="to">На что заменяем</param>
        /// <returns>Новую строку</returns>
        public static string Replace(string input, char from, char to)
        {
            // Null input gives an empty string rather than an exception.
            if (input == null)
                return "";
            var sb = new StringBuilder("");
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == from)
                    sb.Append(to);
                else
                    sb.Append(input[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Замена символов в строке. Приходится оборачивать из-за проблем, когда input==null
        /// </summary>
        /// <param name="input">Строка-источник</param>
        /// <param name="from">Что заменяем</param>
        /// <param name="to">На что заменяем</param>
        /// <returns>Новую строку</returns>
        public static string Replace(string input, char from, string to)
        {
            if (input == null)
                return "";
            var sb = new StringBuilder("");
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == from)
                    sb.Append(to);
                else
                    sb.Append(input[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Декодирует интовый описатель столбца в Калькуляторе в буквенный, понятный всему миру.
        /// </summary>
        /// <param name="col">Номер столбца электронной таблицы</param>
        /// <returns>Буквенный вариант столбца (универсальный)</returns>
        public static string ParseColumn(int col)
        {
            //Первая буква алфавита
            int first = Convert.ToInt32('A') - 1;
            string res = ""; //Порожняя строчка
            // The do loop always emits at least one character. For col 0 that character is the one
            // just before 'A', so columns must be 1 or greater.
            do
            {
                // This is bijective base 26 with no zero digit. A remainder of 0 stands for 'Z'
                // and borrows one from the quotient. For example, 26 gives Z, 27 gives AA, and 52
                // gives AZ.
                int code = col % 26;
                int rest = col / 26;

                if (code == 0)
                {
                    code = 26;
                    rest--;
                }

                res = char.ConvertFromUtf32(first + code) + res;
                col = rest;
            } while (col > 0);
            return res;
        }

        /// <summary>
        /// Переводит номер строки в буквы/строчку
        /// </summary>
        /// <param name="row">Номер строки</param>
        /// <param name="col">Колонка</param>
        /// <returns>Полный номер строки</returns>
        public static string MakeAddress(int row, int col)
        {
            // The column letters come first, then the row number. For example, row 3 and col 28
            // give AB3.
            return string.Format("{0}{1}", ParseColumn(col), row.ToString());
        }

        /// <summary>
        /// Переводит интовые номера строк и столбцов в буквы/слова

        /// </summary>
        /// <param name="row1">Начало</param>
        /// <param name="col1">Колонка начала</param>
        /// <param name="row2">Конец</param>
        /// <param name="col2">Колонка конца</param>
        /// <returns>Полный номер строки</returns>
        public static string MakeAddress(int row1, int col1, int row2, int col2)
        {
            // For example, (1,1,3,2) gives A1:B3.
            return string.Format("{0}:{1}", MakeAddress(row1, col1), MakeAddress(row2, col2));
        }

        /// <summary>
        /// Отрезает заданное количество символов с конца строки
        /// </summary>
        /// <param name="formula">Формула</param>
        /// <param name="count">Сколько обрезать</param>
        /// <returns>Формула без нескольких последних символов</returns>
        public static string TrimString(string formula, int count)
        {
            // count must be between 0 and the length, or the array allocation or the copy throws.
            // For example, "SUM(A1)" with 1 gives "SUM(A1".
            char[] trim = new char[formula.Length - count];
            formula.CopyTo(0, trim, 0, formula.Length - count);
            return new String(trim);
        }

        /// <summary>
        /// Отрезает заданное количество символов с начала строки
        /// </summary>
        /// <param name="formula">Формула</param>
        /// <param name="index">Индекс вырезания (начиная с этого момента и до конца режем)</param>
        /// <returns>Формула без нескольких первых символов</returns>
        public static string TrimFrom(string formula, int index)
        {
            // The result keeps characters from index onward. For example, "=SUM" with 1 gives
            // "SUM".
            char[] trim = new char[formula.Length - index];
            formula.CopyTo(index, trim, 0, formula.Length - index);
            return new String(trim);
        }

        /// <summary>
        /// Отрезает всю строку начиная с заданной точки
        /// </summary>
        /// <param name="formula">Формула</param>
        /// <param name="index">Индекс среза строки</param>
        /// <returns>Формула без индекса</returns>
        public static string FirstChars(string formula, int index)
        {
            // The result keeps the first index characters, so index must not exceed the length.
            char[] trim = new char[index];
            formula.CopyTo(0, trim, 0, index);
            return new String(trim);
        }

        /// <summary>
        /// Создает ссылку на строчку через R[строк_на_которую_ссылаемся]C
        /// </summary>
        /// <param name="row">Номер строчки</param>
        /// <returns>Строка для OpenOffice</returns>
        public static string FormulaBit(int row, bool IsHard)
        {
            // The hard form is an absolute row, for example R5C. Otherwise the result is a
            // relative upward offset, so 2 gives R[-2]C, which refers to two rows above in the
            // same column.
            if (IsHard)
                return "R" + row.ToString() + "C";
            return "R[-" + row.ToString() + "]C";
        }
    }
}
