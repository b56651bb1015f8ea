/*
 * Maps a service-order payment row from TBL_ORDEM_SERVICO_FORMAS_PAGAMENTO, with CD_PAGAMENTO as
 * its primary key. Its installments are kept in Parcelas as PagamentoParcelaOrdemServico entities,
 * which AdicionarParcela builds from any IPagamentoParcela. Members marked Campo(Ignorar) have no
 * Column attribute and are not persisted by LINQ to SQL.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Mivorio.Empresarial.Entities.Faturamento.OrdemServico
{
    [Table(Name = "TBL_ORDEM_SERVICO_FORMAS_PAGAMENTO")]
    public class PagamentoOrdemServico : IPagamento
    {
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_TIPO_PAGAMENTO")]
        public TipoPagamento TipoPagamento { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [Column(Name = "DS_INTERVALO_VENCIMENTO")]
        public string IntervaloVencimento { get; set; }

        [Column(Name = "VL_VALOR")]
        public decimal Valor { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        [Column(Name = "VL_VALOR_MOEDA")]
        public decimal ValorMoeda { get; set; }

        /// <summary>
        /// Parcelas has no Column attribute, so LINQ to SQL does not load it and it starts as null.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorTotalJurosCompostos { get; set; }

        [Campo(Ignorar = true)]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }

        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }

        /// <summary>
        /// Creates Parcelas on the first call and keeps any list that is already assigned. It then
        /// appends the result of Mapeador.Mapear for the argument, so each stored element is typed
        /// as PagamentoParcelaOrdemServico whichever IPagamentoParcela implementation was passed. A
        /// null argument goes straight to the mapper.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            if (Parcelas == null)
                Parcelas = new List<IPagamentoParcela>(new List<PagamentoParcelaOrdemServico>().Cast<IPagamentoParcela>());

            Parcelas.Add(Mapeador.Mapear<PagamentoParcelaOrdemServico, object>(parcela, null));
        }
    }
}
