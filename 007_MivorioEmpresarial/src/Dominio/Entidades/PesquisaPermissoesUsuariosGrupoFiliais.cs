/*
 * Maps each row read from SEL_PESQUISA_PERMISSOES_USUARIOS_GRUPO_FILIAIS, through LINQ to SQL
 * attributes, onto a flat set of permission flags plus form, group, module, company and branch
 * codes. No column is marked as primary key, so LINQ to SQL will query these rows but refuses to
 * insert, update or delete them through this type.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// Every value-type property is nullable, so a NULL in any column comes back as null instead of
    /// failing materialization; callers must treat a null flag separately from false.
    /// </summary>
    [Table(Name = "SEL_PESQUISA_PERMISSOES_USUARIOS_GRUPO_FILIAIS")]
    public class PesquisaPermissoesUsuariosGrupoFiliais
    {
        [Column(Name = "X_ACESSO")]
        public Boolean? xAcesso { get; set; }

        [Column(Name = "X_VISUALIZAR")]
        public Boolean? xVisualizar { get; set; }

        [Column(Name = "X_EXCLUIR")]
        public Boolean? xExcluir { get; set; }

        [Column(Name = "X_ALTERAR")]
        public Boolean? xAlterar { get; set; }

        [Column(Name = "X_INCLUIR")]
        public Boolean? xIncluir { get; set; }

        [Column(Name = "DS_NOMEFORM")]
        public String dsNomeform { get; set; }

        [Column(Name = "CD_GRUPO")]
        public Int32? cdGrupo { get; set; }

        [Column(Name = "X_OCULTA_PESQUISA")]
        public Boolean? xOcultaPesquisa { get; set; }

        [Column(Name = "X_METODO")]
        public Boolean? xMetodo { get; set; }

        [Column(Name = "CD_CAMPO")]
        public Int32? cdCampo { get; set; }

        [Column(Name = "X_HABILITA_CAMPOS")]
        public Boolean? xHabilitaCampos { get; set; }

        [Column(Name = "CD_MODULO")]
        public Int32? cdModulo { get; set; }

        [Column(Name = "DS_FORMULARIO")]
        public String dsFormulario { get; set; }

        [Column(Name = "NR_DIAS_ALTERAR_DADOS")]
        public Int32? nrDiasAlterarDados { get; set; }

        [Column(Name = "DS_CAMPO_ORDENAR")]
        public String dsCampoOrdenar { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32? cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32? cdFilial { get; set; }

        [Column(Name = "CD_FORMULARIO")]
        public Int32? cdFormulario { get; set; }
    }
}
