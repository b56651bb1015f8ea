/*
 * Flat, unmapped row for a CotaViajante report, combining quota, lancamento, entidade, viajante
 * and product fields into one object.
 */
using System;

namespace Mivorio.Empresarial.Entities.Entidades
{
    public class DadosRelatorioCotaViajante
    {
        public int CodigoCota
        {
            set;
            get;
        }

        public int CodigoLancamento
        {
            set;
            get;
        }

        public int CodigoEntidade
        {
            set;
            get;
        }

        public string NomeEntidade
        {
            set;
            get;
        }

        /// <summary>
        /// Non-nullable here, unlike CotaViajante.DataUltimaVenda, so an unassigned date stays
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataUltimaVenda
        {
            set;
            get;
        }

        public decimal ValorSaldo
        {
            set;
            get;
        }

        public string NomeViajante
        {
            set;
            get;
        }

        public int CodigoProduto
        {
            set;
            get;
        }

        /// <summary>
        /// Quantidade and ValorSaldo are decimal, matching the Decimal columns in CotaViajante.
        /// </summary>
        public decimal Quantidade
        {
            set;
            get;
        }

        public string DescricaoProduto
        {
            set;
            get;
        }
    }
}
