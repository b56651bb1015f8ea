namespace Mivorio.Empresarial.BD.Tabelas.LGPD.Enum
{
    public enum TipoDadoLgpd
    {
        /// <summary>
        /// No values are set, so these start at 0 in order; inserting a member shifts every later
        /// value.
        /// </summary>
        texto, numero, data, nulo, numerosDecimais
    }
}
