namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    /// <summary>
    /// Registro K302 (Mivorio) Informa o Apontamento do componente (MP) para o Item.
    /// Bloco K
    /// </summary>
    public class RegistroK302
    {
        /// <summary>
        /// Nome do Registro
        /// </summary>
        public string NomeRegistro
        {
            get { return "K302"; }
        }

        /// <summary>
        /// Código da entrada
        /// </summary>
        public int CodigoEntrada { get; set; }

        /// <summary>
        /// Código do Item (componente consumido)
        /// </summary>
        public int CodigoItem { get; set; }

        /// <summary>
        /// Quantidade do Insumo (MateriaPrima) apontada na produção do item
        /// </summary>
        public decimal QuantidadeApontada { get; set; }
    }
}
