namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    /// <summary>
    /// Registro K301 (Mivorio) Informa o item como Produzido
    /// Bloco K
    /// </summary>
    public class RegistroK301
    {
        /// <summary>
        /// Nome do registro
        /// </summary>
        public string NomeRegistro
        {
            get { return "K301"; }
        }

        /// <summary>
        /// Código do Item
        /// Obs: Este campo é utilizado apenas no registro K301 (Mivorio)
        /// </summary>
        public int CodigoItem { get; set; }

        /// <summary>
        /// Quantidade do Item Produzido
        /// </summary>
        public decimal QuantidadeProduzida { get; set; }
    }
}
