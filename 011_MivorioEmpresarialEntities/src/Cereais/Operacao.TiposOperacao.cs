namespace Mivorio.Empresarial.Entities.Cereais
{
    public partial class Operacao
    {
        /// <summary>
        /// Stock kind of a grain operation (CD_ESTOQUE of TBL_CEREAIS_OPERACOES). The queries use 1 (adds to
        /// the producer's balance) and 2 (takes from it) as plain numbers; purchase and storage return have no
        /// stored number anywhere, so they take the next free ones.
        /// </summary>
        public enum TiposOperacao
        {
            Compra = 3,
            RetornoArmazenagem = 4
        }
    }
}
