namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    /// <summary>
    /// Registro K292 (Mivorio) Informa todo o componente do Apontamento, 
    /// esse registro é análogo a entrada (acumulado ou individualizado) 
    /// que será informada no 190.
    /// Bloco K
    /// </summary>
    public class RegistroK292
    {
        /// <summary>
        /// Nome  do registro
        /// </summary>
        public string NomeRegistro
        {
            get { return "K292"; }
        }

        /// <summary>
        /// Código do Item
        /// </summary>
        public int CodigoItem { get; set; }

        /// <summary>
        /// Código da Entrada
        /// </summary>
        public int CodigoEntrada { get; set; }

        /// <summary>
        /// Quantidade Apontada
        /// </summary>
        public decimal QuantidadeApontada { get; set; }

        /// <summary>
        /// Código Identificação Componente
        /// </summary>
        public string CodigoIdentificacao { get; set; }
    }
}
