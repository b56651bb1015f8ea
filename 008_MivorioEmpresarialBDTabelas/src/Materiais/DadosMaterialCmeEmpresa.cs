using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    /// <summary>
    /// Maps the read view SEL_MATERIAIS_CME_EMPRESA, which lists the CME codes of a material per
    /// company together with the company and material descriptions and the logins of the users who
    /// created and last changed the row. Both CME codes are int? and their descriptions have no
    /// default, so a material with no CME for a given federation unit comes back with null in those
    /// four fields. The descriptions of company, material and the two logins start as an empty
    /// string, so a new object built in code shows empty text there until set, while values read
    /// from the view can still be null if the view returns NULL. The two dates are non-nullable
    /// DateTime, so the view must always return them for reading to succeed.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS_CME_EMPRESA")]
    public class DadosMaterialCmeEmpresa: TabelaBase
    {
        /// <summary>
        /// Codigo identificador.
        /// </summary>
        [Column(Name = "CD_ID")]
        public Int32 CodigoId{ get; set; }

        /// <summary>
        /// Codigo de Unidade da Federação (DUF).
        /// </summary>
        [Column(Name = "CD_CME_DUF")]
        public Int32? CodigoCmeDuf{ get; set; }

        /// <summary>
        /// Codigo do CME à Unidade da Federação (FUF).
        /// </summary>
        [Column(Name = "CD_CME_FUF")]
        public Int32? CodigoCmeFuf{ get; set; }

        /// <summary>
        /// Codigo da empresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa{ get; set; }

        /// <summary>
        /// Codigo do material.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public Int32 CodigoMaterial{ get; set; }

        /// <summary>
        /// Descricao da empresa.
        /// </summary>
        [Column(Name = "DS_EMPRESA")]
        public string DescricaoEmpresa { get; set; } = string.Empty;

        /// <summary>
        /// Descricao do material.
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; } = string.Empty;

        /// <summary>
        /// Descricao do CME Duf
        /// </summary>
        [Column(Name = "DS_CME_DUF")]
        public string DescricaoCmeDuf { get; set; }

        /// <summary>
        /// Descricao do CME Fuf
        /// </summary>
        [Column(Name = "DS_CME_FUF")]
        public string DescricaoCmeFuf { get; set; }

        /// <summary>
        /// Descricao do login do usuario
        /// </summary>
        [Column(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; } = string.Empty;

        /// <summary>
        /// Descricao do login de atualizacao.
        /// </summary>
        [Column(Name = "DS_LOGINAT")]
        public string DescricaoLoginat { get; set; } = string.Empty;

        /// <summary>
        /// Codigo do item da tabela.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Usuario. 
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Usuario atualizcao.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// Data de cadastro.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data de atualizacao.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
    }
}
