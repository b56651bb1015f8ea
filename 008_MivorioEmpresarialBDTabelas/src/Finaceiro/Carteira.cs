/*
 * Maps rows of TBL_FINANCEIRO_CARTEIRA to and from this class through LinqToDB attributes, so
 * queries and inserts reach each column by the name in its Column attribute rather than by
 * property name. It holds no logic, and unlike ContaCorrenteTransferencia it has no base class.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_FINANCEIRO_CARTEIRA")]
    public class Carteira
    {
        /// <summary>
        /// SkipOnInsert leaves this key out of insert statements, so the database side must fill
        /// it, while updates and deletes still find the row by it.
        /// </summary>
        [Column(Name = "CD_CARTEIRA", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_CARTEIRA")]
        public string Descricao { get; set; }

        [Column(Name = "DS_ABREVIACAO")]
        public string DescricaoAbreviacao { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO_DDA")]
        public string DescricaoFormaPagamentoDda { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        /// <summary>
        /// This is the only nullable int here, so it can read and write a NULL convention code.
        /// </summary>
        [Column(Name = "CD_CONVENIO")]
        public int? CodigoConvenio { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_IMPRIME_BOLETO")]
        public bool ImprimeBoleto { get; set; }

        [Column(Name = "X_SOMENTE_VENDA")]
        public bool SomenteVenda { get; set; }

        [Column(Name = "X_UTILIZA_CC_ENTIDADE")]
        public bool UtilizaContaCorrenteEntidade { get; set; }

        /// <summary>
        /// A decimal keeps the minimum order amount exact, with no binary rounding.
        /// </summary>
        [Column(Name = "VL_MINIMO_PEDIDOS")]
        public decimal ValorMInimoPedidos { get; set; }

        [Column(Name = "X_EXIBIR_ABERTURA_FECHAMENTO_CAIXA")]
        public bool ExibirAberturaFechamentoCaixa { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_DDA")]
        public int CodigoContaCorrenteDda { get; set; }

        [Column(Name = "NR_REMESSA_DDA")]
        public int NumeroRemessaDDA { get; set; }
    }
}
