namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    /// <summary>
    /// Registro K291 (Mivorio) Informa todo o item depois da produção,
    /// Esse registro é análogo a entrada (acumulado ou individualizado) no K200
    /// Bloco K
    /// </summary>
    public class RegistroK291
    {
        /// <summary>
        /// Nome do Registro
        /// </summary>
        public string NomeRegistro
        {
            get { return "K291"; }
        }

        /// <summary>
        /// Código da Entrada
        /// </summary>
        public int CodigoEntrada { get; set; }

        /// <summary>
        /// Código da Matéria Prima
        /// </summary>
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Quantidade produzida
        /// </summary>
        public decimal QuantidadeProduzida { get; set; }

        /// <summary>
        /// Códgigo identificação do Item, referencia a 0200 do bloco 0
        /// </summary>
        public string CodigoIdentificacao { get; set; }
    }
}
