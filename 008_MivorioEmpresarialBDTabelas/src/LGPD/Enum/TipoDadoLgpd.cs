namespace Mivorio.Empresarial.BD.Tabelas.LGPD.Enum
{
    public enum TipoDadoLgpd
    {
        /// <summary>
        /// No values are set, so these start at 0 in order; inserting a member shifts every later
        /// value.
        /// </summary>
        texto, numero, data, nulo, numerosDecimais,
        // Names the screens and the masking queries use for the same kinds; Bit is a kind of its own.
        Texto = texto, Varchar = texto,
        Inteiro = numero, Int = numero,
        Data = data, DateTime = data,
        Nulo = nulo,
        Decimal = numerosDecimais,
        Bit = 5
    }
}
