/*
 * Maps one row of TBL_CONTABIL_TABELA_CONTABIL through LINQ to SQL. Each accounting table is keyed
 * by CD_TABELA_CONTABIL and holds a company, two posting flags, a method number for multiple
 * posting and the audit fields.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CONTABIL_TABELA_CONTABIL")]
    public class TabelaContabil : IEntidadeBase
    {
        [Column(Name = "CD_TABELA_CONTABIL", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_TABELA_CONTABIL")]
        public string Descricao { get; set; }

        [Column(Name = "X_MULTIPLA_CONTABILIZACAO")]
        public bool MultiplaContabilizacao { get; set; }

        [Column(Name = "X_CONTABILIZAR_APENAS_BAIXA")]
        public bool ContabilizarApenasBaixa { get; set; }

        /// <summary>
        /// An int code, not an enum, so the type does not limit which method numbers are accepted.
        /// </summary>
        [Column(Name = "NR_METODO_USO_MULTIPLA_CONTABILIZACAO")]
        public int NumeroMetodoUsoMultiplaContabilizacao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
