/*
 * Maps rows of TBL_DEFENSIVOS_AGRICOLAS through LinqToDB, tying a prescription number and a
 * technical-responsibility code to note, other-note and order launch codes, with audit dates and
 * user.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento
{
    [Table(Name = "TBL_DEFENSIVOS_AGRICOLAS")]
    public class DefensivoAgricola
    {
        /// <summary>
        /// Only IsPrimaryKey is set, with no identity or skip-on-insert flag, so an insert sends
        /// whatever Codigo holds and the caller must set it first.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        
        [Column(Name = "CD_LANCAMENTO_NOTA")]
        public int CodigoLancamentoNota { get; set; }
        
        [Column(Name = "CD_LANCAMENTO_OUTRAS")]
        public int CodigoLancamentoOutrasNotas { get; set; }

        [Column(Name = "CD_LANCAMENTO_PEDIDO")]
        public int CodigoLancamentoPedido { get; set; }

        [Column(Name = "NR_RECEITUARIO")]
        public string NumeroReceituario { get; set; }

        [Column(Name = "CD_RESPONSAVEL_TECNICO")]
        public int CodigoResponsavelTecnico { get; set; }
        
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
    }
}
