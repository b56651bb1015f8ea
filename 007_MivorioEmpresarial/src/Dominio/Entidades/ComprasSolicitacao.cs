/*
 * Maps rows of SEL_COMPRAS_SOLICITACAO to objects for LINQ to SQL, with no logic of its own. The
 * Table and Column attributes bind the class and each property by exact name, and a DataContext
 * uses them to build SQL and fill instances. Every value-type property is nullable, including the
 * key, so a NULL in any column loads as null rather than failing. Readers must check HasValue or
 * null before using a value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// Only the Name string reaches the SQL. Renaming the class or a property leaves the query
    /// unchanged.
    /// </summary>
    [Table(Name = "SEL_COMPRAS_SOLICITACAO")]
    public class ComprasSolicitacao
    {
        /// <summary>
        /// This is the only IsPrimaryKey column, so the DataContext tracks identity and targets
        /// updates and deletes by it. It is not IsDbGenerated, so an insert sends whatever value
        /// the property holds.
        /// </summary>
        [Column(Name = "CD_SOLICITACAO", IsPrimaryKey = true)]
        public int? cdSolicitacao { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? cdFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        [Column(Name = "CD_STATUS")]
        public int? cdStatus { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int? cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int? cdUsuarioat { get; set; }

        [Column(Name = "DS_SOLICITANTE")]
        public string dsSolicitante { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime? dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime? dtAtualizacao { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        /// <summary>
        /// Code and description columns come in pairs, such as cdFilial with dsFilial and cdStatus
        /// with dsStatus. They are separate properties, so changing a code does not change its
        /// description.
        /// </summary>
        [Column(Name = "DS_FILIAL")]
        public string dsFilial { get; set; }

        [Column(Name = "DS_EMPRESA")]
        public string dsEmpresa { get; set; }

        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public string dsLoginat { get; set; }

        [Column(Name = "DS_STATUS")]
        public string dsStatus { get; set; }

        [Column(Name = "DT_FINALIZACAO")]
        public DateTime? dtFinalizacao { get; set; }

        [Column(Name = "CD_FILIAL_DESTINO")]
        public int? cdFilialDestino { get; set; }

        [Column(Name = "CD_FILIAL_ORIGEM")]
        public int? cdFilialOrigem { get; set; }

        [Column(Name = "DS_FILIAL_DESTINO")]
        public string dsFilialDestino { get; set; }

        [Column(Name = "DS_FILIAL_ORIGEM")]
        public string dsFilialOrigem { get; set; }

        [Column(Name = "CD_ORCAMENTO")]
        public int? cdOrcamento { get; set; }

        [Column(Name = "CD_NOTA")]
        public int? cdNota { get; set; }

        [Column(Name = "NR_DOCUMENTO_OUTRAS")]
        public int? nrDocumentoOutras { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_PADRAO")]
        public int? cdAlmoxarifadoPadrao { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_PADRAO_ORIGEM")]
        public int? cdAlmoxarifadoPadraoOrigem { get; set; }

        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? nrRegistroBloqueadoEdicao { get; set; }

        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? cdUsuarioEditandoRegistro { get; set; }

        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? cdOrigemDados { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? cdObra { get; set; }

        [Column(Name = "DS_OBRA")]
        public string dsObra { get; set; }

        [Column(Name = "CD_DEPARTAMENTO")]
        public int? cdDepartamento { get; set; }

        /// <summary>
        /// The column name Expr1 is matched literally, so the source must expose a column with
        /// exactly that name.
        /// </summary>
        [Column(Name = "Expr1")]
        public int? expr1 { get; set; }

        [Column(Name = "DS_DEPARTAMENTO")]
        public string dsDepartamento { get; set; }
    }
}
