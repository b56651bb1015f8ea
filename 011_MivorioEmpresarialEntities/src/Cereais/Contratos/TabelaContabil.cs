/*
 * Maps one row of TBL_CONTABIL_TABELA_CONTABIL to an object through LINQ to SQL attributes, each
 * property bound to one column, with CD_TABELA_CONTABIL as primary key. It also implements
 * IEntidadeBase by forwarding that interface's user codes to its own properties.
 */
using System;
using System.Data.SqlTypes;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos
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

        [Column(Name = "NR_METODO_USO_MULTIPLA_CONTABILIZACAO")]
        public int NumeroMetodoUsoMultiplaContabilizacao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        /// <summary>
        /// Because this is an explicit implementation, reads and writes made through IEntidadeBase
        /// land on CodigoUsuarioCadastrou, so the CD_USUARIO column is the single store for both
        /// names.
        /// </summary>
        int IEntidadeBase.CodigoUsuario { get => CodigoUsuarioCadastrou; set => CodigoUsuarioCadastrou = value; }
        int IEntidadeBase.CodigoUsuarioAtualizou { get => CodigoUsuarioAtualizo; set => CodigoUsuarioAtualizo = value; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
