using System;
using System.Reflection;
using System.Globalization;

namespace Lanrinix.DynamicLinker
{
    /// <summary>
    /// Динамическая привязка. Позволяет получать то, что не доступно на этапе компиляции
    /// Т.е. имена и количество параметров методов, пространства имен OpenOffice 
    /// </summary>
    public static class DynamicLink
    {
        //Помещение сюда стартера для одиночнго запуска
        private static object serviceManager;

        /// <summary>
        /// Вызов методов на основе динамической привязки
        /// </summary>
        /// <param name="obj">Объект, к которому применяем</param>
        /// <param name="method">Метод объекта для применения</param>
        /// <param name="binding">Обозначаем, что именно мы хотим от объекта получить</param>
        /// <param name="par">Параметры, которые передаем в метод</param>
        /// <returns></returns>
        public static object Invoke(object obj, string method, BindingFlags binding, params object[] par)
        {
            // A new en-US culture is built on every call, so argument conversion done by
            // InvokeMember does not follow the machine's regional settings.
            return Invoke(obj, method, binding, par, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Производит вызов метода для объекта
        /// </summary>
        /// <param name="obj">Объект, к которому применяем</param>
        /// <param name="method">Метод объекта для применения</param>
        /// <param name="binding">Обозначаем, что именно мы хотим от объекта получить</param>
        /// <param name="par">Параметры, которые передаем в метод</param>
        /// <param name="culture">Регион для вызова, определяет особенности языка и его вывод</param>
        /// <returns></returns>
        public static object Invoke(object obj, string method, BindingFlags binding, object[] par, CultureInfo culture)
        {
            try
            {
                //Получаем тип объекта (обозначаем, какие методы есть) и вызываем метод, указанный в аргументе
                return obj.GetType().InvokeMember(method, binding,
                    null, //крайне редко переопределяется
                    obj, //объект, смысл которого мы определяем
                    par, //набор параметров, которые мы передаем методу
                    culture); //регион, для которого выполняем действия
            }
            catch (Exception e)
            {
                // The inner exception's message is preferred because a failing late-bound call
                // usually wraps the real error in a TargetInvocationException. The original
                // exception stays as the inner exception.
                throw new Exception(ErrorInvoke + method + ". " + (e.InnerException ?? e).Message, e);
            }
        }

        /// <summary>
        /// Возвращает свойство заданного объекта
        /// </summary>
        /// <param name="obj">Объект, к которому применяем</param>
        /// <param name="propertyName">Наименование свойства объекта</param>
        /// <returns></returns>
        public static object InvokeGetProperty(object obj, string propertyName)
        {
            // Passing null for the parameter array means the property is read with no arguments.
            return Invoke(obj, propertyName, BindingFlags.GetProperty, null);
        }

        /// <summary>
        /// Позволяет задавать значение свойства объекта. В обратном случае не синтезируется код на C#
        /// </summary>
        /// <param name="obj">Объект, к которому применяем</param>
        /// <param name="propertyName">Наименование свойства объекта</param>
        /// <param name="value">Устанавливаемое значение свойства</param>
        public static void InvokeSetProperty(object obj, string propertyName, object value)
        {
            // The value is wrapped in a one-element array because a property setter takes exactly
            // one argument.
            Invoke(obj, propertyName, BindingFlags.SetProperty, new[] { value });
        }

        /// <summary>
        /// Послыает метод объекту, возвращает то, что возвращается
        /// </summary>
        /// <param name="obj">Объект, к которому применяем</param>
        /// <param name="methodName">Имя метода</param>
        /// <param name="prms">Параметры для метода</param>
        /// <returns></returns>
        public static object InvokeMethod(object obj, string methodName, params object[] prms)
        {
            return Invoke(obj, methodName, BindingFlags.InvokeMethod, prms);
        }

        public static void DispatchHelper(object obj, string command)
        {
            // An empty array is passed so that the dispatch gets an empty argument list rather
            // than null.
            DispatchHelper(obj, command, new object[]{} );
        }

        /// <summary>
        /// Диспетчер. Позволяет послать сообщение объекту
        /// </summary>
        /// <param name="obj">Документ</param>
        /// <param name="command">Команда</param>
        /// <param name="par">Параметры</param>
        public static void DispatchHelper(object obj, string command, params object[] par)
        {
            //Создание объекта через Invoke для последующей работы
            var helper = InvokeMethod(ServiceManager, "createinstance", new object[] { "com.sun.star.frame.DispatchHelper" });
            // The order is fixed by executeDispatch: frame, command, target frame name, search
            // flags, arguments. The empty string and zero are passed as they stand.
            object[] prms = new[] { Frame(obj), // Фрейм
                                                    command,// Команда транспонирования
                                                    "",// URL
                                                    0, //Флаги, но тут не они
                                                    par}; //Параметры
            // A new DispatchHelper instance is created for every dispatch and is not cached.
            InvokeMethod(helper, "executeDispatch", prms);
        }

        /// <summary>
        /// Отвечает за получение фрейма
        /// </summary>
        /// <param name="document">Откуда получаем</param>
        /// <returns></returns>
        public static object Frame(object document)
        {
            // The frame comes from the document's current controller, so the document must have a
            // view. Without one the controller call fails and is reported through Invoke.
            var controller = InvokeMethod(document, "getCurrentController"); //контроллер текущего документа
            return InvokeMethod(controller, "getFrame");//Фрейм контроллера
        }

        /// <summary>
        /// Запуск Сервис Менеджера для того, чтобы можно было работать со свойствами
        /// </summary>
        public static object ServiceManager
        {
            get
            {
                // The service manager is created lazily on first use and then shared by every
                // static call. The check is not synchronized, so two threads calling at once may
                // each create an instance.
                if (serviceManager == null)
                {
                    // CreateObject throws when the ProgID is not registered.
                    serviceManager = Microsoft.VisualBasic.Interaction.CreateObject("com.sun.star.ServiceManager");
                }
                return serviceManager;
            }
            set
            {
                // Setting null makes the next read create a fresh service manager.
                serviceManager = value;
            }
        }

        /// <summary>
        /// Создание свойств
        /// </summary>
        /// <param name="name">Имя</param>
        /// <param name="_value">Значение</param>
        /// <returns></returns>
        public static object AddPropertyValues(string name, object _value)
        {
            //Тут все просто. Получаем PropertyValues. к его имени добавляем значение
            object propertyValue = InitiateAPropertyValue();
            // Name is set before Value on a struct created through the bridge. The object returned
            // is that struct, ready to be placed in an argument array.
            InvokeSetProperty(propertyValue, "Name", name);
            InvokeSetProperty(propertyValue, "Value", _value);
            return propertyValue;
        }

        /// <summary>
        /// Создает объект PropertyValue - его можно добавлять в объект PropertyValues
        /// </summary>
        /// <returns></returns>
        private static object InitiateAPropertyValue()
        {
            //Через сервис-менеджер получаем свойства. Они создаются как структура
            return InvokeMethod(ServiceManager, "Bridge_GetStruct", "com.sun.star.beans.PropertyValue");
        }

        /// <summary>
        /// Отвечает за получения элемента перечисления
        /// </summary>
        /// <param name="enumName">Перещисление</param>
        /// <param name="fieldName">Элемент в перечислении</param>
        /// <returns></returns>
        public static object GetEnumValue(string enumName, string fieldName)
        {
			// CoreReflection is used because enum values cannot be built directly through late
			// binding. The enum type is looked up by its full name, and the named field is then
			// read.
			object coreReflection = Invoke(ServiceManager, "createinstance", BindingFlags.InvokeMethod, new object[] { "com.sun.star.reflection.CoreReflection" });

            //enumeration is an object returned by invoking coreReflection by name of Type TypeClass
            object enumeration = Invoke(coreReflection, "forName", BindingFlags.InvokeMethod, new object[] { enumName });

            // Now we can extract field of an object.
            // NOTE when invoking functions in interops pretend they are all typed and named like this:
            // object function(object, object, .. , object)
            object field = Invoke(enumeration, "getField", BindingFlags.InvokeMethod, new object[] { fieldName });

            // fields contain the enumeration itself
            return Invoke(field, "get", BindingFlags.InvokeMethod, new object[] { Missing.Value });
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
        /// Отвечает за вывод ошибки, которая возвращается при неудачном вызове метода
        /// </summary>
        public static string ErrorInvoke { get { return "Ошибка при вызове метода "; } }
    }
}
