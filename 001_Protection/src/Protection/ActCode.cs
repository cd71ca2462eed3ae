using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Protection
{
    public class ActCode
    {
        /// <summary>
        /// The data file name, joined with the folder given to the constructor or to
        /// CheckCodOnDisk.
        /// </summary>
        public static readonly string FileNameReg = "txt.fbxn";

        // число групп и цифр в коде
        public const int GroupCount = 20;
        public const int DigitCount = 4;

        // обнуленный код
        static readonly string NullCode = string.Join("-", Enumerable.Repeat(new string('0', DigitCount), GroupCount));

        // действительный код регистрации
        Number _code;
        public string FilePath { get; private set; }

        public static string Caption = "Activation";

        // конструктор
        public ActCode(ActivationForm af, string path, string program)
        {
            FilePath = path;
            // Keeps only the form title text before the first '['. If the title has no '[', the
            // whole title is kept. The value is static, so every instance shares the last one set.
            Caption = af.Text.Split('[').FirstOrDefault();
            af.RunProgram = program;
            
            // The stored code is shown in the dialog only if it parses to the expected shape and
            // is not the all-zero placeholder.
            _code = NumberHex.FromFile(Path.Combine(path, FileNameReg), GroupCount, DigitCount);

            // длина кода верна
            if (_code.IsValid && _code.Value != NullCode)
            {
                // заполняем действительный код регистрации
                af.InitialActCode = _code.Value;
            }
        }

        // for a code that comes from elsewhere than the dialog (AcceptCode)
        protected ActCode(string path)
        {
            FilePath = path;
        }

        // проверка наличия кода регистрации
        public static void CheckCodOnDisk(string path)
        {
            // сущесвует ли путь
            if (!Directory.Exists(path))
            {
                // The folder is created first so the placeholder file below can be written into
                // it.
                Directory.CreateDirectory(path);
            }

            // наличие файла с кодом регистрации в данном каталоге
            if (!File.Exists(Path.Combine(path, FileNameReg)))
            {
                // создаем файл с кодом регистрации
                WriteCodeToFile(Path.Combine(path, FileNameReg), NullCode);
            }
        }

        // код регистрации изменен и он "хороший"
        public void Act_Click(object sender, EventArgs e)
        {
            // Assumes the event always carries AcceptCodeEventArgs. Any other EventArgs type
            // throws InvalidCastException here.
            AcceptCodeEventArgs ACEventArgs = (AcceptCodeEventArgs)e;

            _code = new NumberHex(ACEventArgs.ACode, GroupCount, DigitCount);
            // The result is reported back to the sender through the event args.
            ACEventArgs.Valid = _code.IsValid;

            // A code is written to disk only when it is valid and not the placeholder.
            if (_code.Value != NullCode && ACEventArgs.Valid)
            {
                WriteCodeToFile(Path.Combine(FilePath, FileNameReg), _code.Value);
            }
        }

        // запись кода регистрации в файл
        public static void WriteCodeToFile(string path, string code)
        {
            // Write errors are swallowed, so a failed save leaves the old file in place without
            // any signal to the caller.
            try
            {
                File.WriteAllText(path, code, Encoding.Default);
            }
            catch { }
        }
    }
}
