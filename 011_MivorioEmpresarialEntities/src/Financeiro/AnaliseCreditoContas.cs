/*
 * Maps each row of TBL_ANALISE_CREDITO_CONTAS to one object through LINQ to SQL attribute mapping.
 * The Table attribute names the table, and each Column attribute binds a property to the column it
 * names. CD_ID is the single primary key. Every property is a plain auto-property, so the class
 * holds no logic and runs no checks of its own.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_ANALISE_CREDITO_CONTAS")]
    public class AnaliseCreditoContas : IEntidadeBase
    {
        #region Propriedades
        [Column(Name = "CD_ID", IsPrimaryKey=true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Uses the same column name, CD_BACEN, as the key of Bacen, but it is a String here and an
        /// Int32 there, so comparing the two needs a conversion on one side.
        /// </summary>
        [Column(Name = "CD_BACEN")]
        public String CodigoBanco { get; set; }

        [Column(Name = "DS_GERENTE")]
        public String NomeGerente { get; set; }

        [Column(Name = "NR_TELEFONE")]
        public Int32 Telefone { get; set; }

        [Column(Name = "NR_AGENCIA")]
        public Int32 NumeroAgencia { get; set; }

        [Column(Name = "NR_CONTA")]
        public Int32 NumeroConta { get; set; }

        [Column(Name = "NR_DV")]
        public Int32 ContaDV { get; set; }

        [Column(Name = "DT_ABERTURA")]
        public DateTime DataAbertura { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_UTILIZA_DDA")]
        public Boolean UtilizaDDA { get; set; }

        [Column(Name = "DS_OBS")]
        public String Observacao { get; set; }

        [Column(Name = "NR_MODALIDADE_PAGAMENTO")]
        public String ModalidadePagamento { get; set; }

        [Column(Name = "X_CONTA_POUPANCA")]
        public Boolean ContaPoupanca { get; set; }
        #endregion

    }
}
