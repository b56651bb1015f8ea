using System;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioData
    {
        /// <summary>
        /// Função para converter uma data em texto para o formato universal (aaaa-MM-dd)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string FormatarStringParaDataUniversal(string data)
        {
            // Parsing uses the current culture, so "03/04/2024" is read day-first or month-first
            // depending on the machine. "s" gives "yyyy-MM-ddTHH:mm:ss", and the first 10
            // characters are the date.
            return Convert.ToDateTime(data).ToString("s").Substring(0, 10);
        }

        /// <summary>
        /// Função para realizar a validação de se datas são iguais
        /// </summary>
        /// <param name="dt1"></param>
        /// <param name="dt2"></param>
        /// <returns></returns>
        public static bool ValidarIgualdadeDatas(DateTime dt1, DateTime dt2)
        {
            // Milliseconds and ticks are ignored, and Kind is not compared, so a UTC time and a
            // local time with the same fields count as equal.
            return dt1.Year == dt2.Year && dt1.Month == dt2.Month && dt1.Day == dt2.Day &&
                dt1.Hour == dt2.Hour && dt1.Minute == dt2.Minute && dt1.Second == dt2.Second;
        }
    }//Fim classe
}//Fim namespace
