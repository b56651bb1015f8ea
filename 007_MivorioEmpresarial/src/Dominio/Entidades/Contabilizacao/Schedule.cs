/*
 * Declares four plain classes of auto-properties with no mapping attributes, validation or
 * behavior, so any rule on their values lives in the code that fills and reads them.
 */
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.Contabilizacao
{
    public class ParametrosContabilizacoes
    {
        public OrigemContabilizacao OrigemContabilizacao { get; set; }
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// NumeroParcela and CodigoItem are nullable, so null stays distinct from 0 and an unset
        /// value can be told apart from a real one.
        /// </summary>
        public int? NumeroParcela { get; set; }
        public int? CodigoItem { get; set; }

        public bool LimparLancamentosManuais { get; set; }


        public bool PermitirContabilizarUtilizandoProcedure { get; set; }

        public int CodigoUsuario { get; set; }
    }

    public sealed class Contabilizacao
    {
        public int? CodigoContaContabilCredito { get; set; }
        public int? CodigoContaContabilDebito { get; set; }
        /// <summary>
        /// Not nullable here, while LancamentoContabil.cdHistorico is. Copying from this property
        /// into that one needs no null check, but copying the other way does.
        /// </summary>
        public int CodigoHistoricoContabil { get; set; }
        public DateTime DataLancamento { get; set; }
        public string DescricaoHistoricoContabil { get; set; }
        public decimal Valor { get; set; }
    }

    public sealed class ContabilizacaoValor
    {
        public int CodigoContaContabil { get; set; }
        public decimal Valor { get; set; }
    }

    public sealed class ContabilizacaoLancamento
    {
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// CodigoEntidade is int here but cdEntidade is int? in LancamentoContabil, so an unset
        /// value in this class is 0, not null.
        /// </summary>
        public int CodigoEntidade { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoItemBaixa { get; set; }
        public int CodigoLancamento { get; set; }
        public int? CodigoTabelaContabil { get; set; }
        public int? CodigoContaCorrente { get; set; }
        public int CodigoUsuarioAtualizouLancamento { get; set; }
        public int CodigoUsuarioCadastrouLancamento { get; set; }
        public DateTime DataLancamento { get; set; }
        public string NumeroDocumento { get; set; }
        public int NumeroParcela { get; set; }
        public int? CodigoItem { get; set; }
        public int CodigoTipoPagamento { get; set; }
        public string DescricaoReferente { get; set; }
    }
}
