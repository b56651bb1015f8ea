/*
 * Attributes that turn one member's value into the text of a single field. Each subclass converts
 * its kind of value to a string, mostly through UtilitariosString helpers. It then hands the
 * string to Valor.Gerar, which pads or cuts it to the width PosicaoFinal minus PosicaoInicial.
 */
using Microsoft.CSharp.RuntimeBinder;
using Mivorio.GeradorArquivoTexto.Utilitarios;
using System;
using System.Globalization;

namespace Mivorio.GeradorArquivoTexto
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class Valor : Attribute
    {
        public int PosicaoInicial { get; set; } = -1;
        public int PosicaoFinal { get; set; } = -1;
        public char CaracterPad { get; set; } = ' ';
        public LadoPad LadoPad { get; set; }
        public bool IgnorarPad { get; set; } = false;
        public int Indice { get; set; } = 0;


        public bool IgnorarFormatoString { get; set; } = false;



        /// <summary>
        /// With both positions left at -1 the width is 0, so text passes through unchanged.
        /// Example: positions 10 and 15 with '0' and left padding turn "42" into "00042". Padding
        /// never shortens text; only IgnorarPad cuts it, and then nothing is padded.
        /// </summary>
        private string TratarTexto(string texto)
        {
            var tamanho = PosicaoFinal - PosicaoInicial;
            if (IgnorarPad)
            {
                if (texto.Length > tamanho)
                    return texto.Substring(0, tamanho);
                else
                    return texto;
            }
            else if (LadoPad != LadoPad.Direita)
            {
                return texto?.PadLeft(tamanho, CaracterPad);
            }
            else
            {
                return texto?.PadRight(tamanho, CaracterPad);
            }


        }

        public virtual string Gerar(dynamic valor)
        {
            // A value that is not a string becomes null, and the padding paths return null for it.
            return TratarTexto(valor as string);
        }
    }

    public class ValorBoleano : Valor
    {
        public override string Gerar(dynamic valor)
        {
            return base.Gerar(UtilitariosString.TratarValorBoleano(((bool)valor).ToString()));
        }
    }

    public class ValorData : Valor
    {
        public string FormatoData { get; set; } = "dd/MM/yyyy";
        public override string Gerar(dynamic valor)
        {

            // A null date is passed on as empty text, so the field keeps its fixed width when
            // padding is on.
            if (valor == null)
                return base.Gerar("");
            // ToString(format) uses the current culture, so '/' prints that culture's date
            // separator.
            return base.Gerar(UtilitariosString.TratarValorTexto(base.PosicaoInicial, base.PosicaoFinal, ((DateTime)valor).ToString(FormatoData)));



        }
    }

    public class ValorDecimal : Valor
    {
        public int Precisao { get; set; } = 2;
        public bool UsarCaraterDecimal { get; set; } = true;
        public bool UsarCaracterCentena { get; set; } = true;
        

        public char CaracterDecimal { get; set; } = ',';
        /// <summary>
        /// Example with the defaults: 1234.5 becomes "1.234,50" under N2, loses its group dots to
        /// give "1234,50", and keeps the comma. With UsarCaraterDecimal false it becomes "123450".
        /// </summary>
        private string FormatarValor(decimal valor)
        {
            // The N format adds group separators; a fixed dot for groups and comma for decimals is
            // used, so the output does not depend on the thread culture.
            string x = valor.ToString(string.Format("N{0}", Precisao), new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
            // Group dots are kept only when UsarCaracterCentena is true and CaracterDecimal is
            // '.'.
            x = UsarCaracterCentena && CaracterDecimal == '.' ? x : x.Replace(".", "");
            // The decimal comma is swapped for the configured decimal character, or
            // dropped when UsarCaraterDecimal is false.
            x = x.Replace(",", UsarCaraterDecimal ? CaracterDecimal.ToString() : "");
            return UtilitariosString.TratarValorNumerico(PosicaoInicial, PosicaoFinal, x);
            

        }
        public override string Gerar(dynamic valor)
        {
            if (valor == null)
                return base.Gerar("");
            return base.Gerar(FormatarValor((decimal)valor));
        }
    }

    public class ValorNumerico : Valor
    {
        public override string Gerar(dynamic valor)
        {
            if (valor == null)
                return base.Gerar("");
            return base.Gerar(UtilitariosString.TratarValorNumerico(base.PosicaoInicial, base.PosicaoFinal, ((int)valor).ToString()));
        }
    }

    public class ValorTexto : Valor
    {
        public override string Gerar(dynamic valor)
        {
            // Convert.ToString turns null into an empty string and other values into
            // current-culture text.
            string x = Convert.ToString((object)valor);
            return base.Gerar(UtilitariosString.TratarValorTexto(base.PosicaoInicial, base.PosicaoFinal, x));
        }
    }

}
