/*
 * Carries one title as plain settable properties: client, launch, document and installment
 * numbers, an optional current-account code, a bool kind flag and a decimal value. Nothing is
 * checked on assignment.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AtualizacaoSituacaoTitulo
{
    public class TituloCheque
    {
        #region Propriedades

        public int CodigoCliente { get; set; }

        public int? CodigoContaCorrente { get; set; }

        public int CodigoLancamento { get; set; }

        public int NumeroDocumento { get; set; }

        public int NumeroParcela { get; set; }

        public bool TipoCheque { get; set; }

        public decimal Valor { get; set; }

        #endregion Propriedades
    }
}
