/*
 * Maps one row of TBL_EMPRESAS_ECOMMERCE_LOG_ERROS, an integration error entry tied to a company,
 * branch and service type; DadosConfiguracoesPluggto.PopularLogErro fills these rows, and its
 * InserirLogErro overloads insert them through its context.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    [Table("TBL_EMPRESAS_ECOMMERCE_LOG_ERROS")]
    public class EmpresaEcommerceLogErro
    {
        /// <summary>
        /// SkipOnInsert keeps CD_CODIGO out of inserts, so any value set before inserting is
        /// ignored and the database provides the key.
        /// </summary>
        [Column("CD_CODIGO", IsPrimaryKey = true, SkipOnInsert = true)]
        public long Codigo { get; set; }

        [Column("CD_REGISTRO")]
        public long CodigoRegistro { get; set; }

        [Column("CD_REGISTRO_PAI")]
        public long CodigoRegistroPai { get; set; }

        [Column("NR_ERRO")]
        public Enumeradores.Erro Erro { get; set; }

        [Column("DS_RETORNO")]
        public string Retorno { get; set; }

        [Column("NR_ORIGEM")]
        public int Origem { get; set; }

        /// <summary>
        /// Stored as an int rather than a bool; the PluggTo log writer in this document always sets
        /// it to 0 for new entries.
        /// </summary>
        [Column("X_RESOLVIDA")]
        public int Resolvido { get; set; }

        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column("CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column("CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column("DS_ERRO")]
        public string DescricaoErro { get; set; }

        [Column("DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column("DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column("NR_SERVICO")]
        public TipoServicoIntegracao TipoServico { get; set; }
    }
}
