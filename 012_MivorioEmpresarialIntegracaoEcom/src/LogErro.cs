/*
 * Maps rows of the e-commerce error log table through LINQ to SQL column attributes. It also
 * defines an exception that carries a batch of these log entries. The integration services fill
 * LogErro objects when a record fails and later write them with hand-built SQL, so the column
 * names here must match the ones that SQL uses.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.Entities.Ecommerce;

namespace Mivorio.Empresarial.IntegracaoEcommerce
{
    [Table(Name = "TBL_EMPRESAS_ECOMMERCE_LOG_ERROS")]
    public class LogErro
    {
        #region Propriedades
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public long Codigo { get; set; }
        [Column(Name = "CD_REGISTRO")]
        public long CodigoRegistro { get; set; }
        [Column(Name = "CD_REGISTRO_PAI")]
        public long CodigoRegistroPai { get; set; }
        /// <summary>
        /// Stored as a number in NR_ERRO through GetHashCode; the services also write the enum's
        /// name into DS_ERRO.
        /// </summary>
        [Column(Name = "NR_ERRO")]
        public Erro Erro { get; set; }
        [Column(Name = "DS_RETORNO")]
        public string Retorno { get; set; }
        [Column(Name = "NR_ORIGEM")]
        public int Origem { get; set; }
        /// <summary>
        /// Written as 0 whenever an error is recorded or recorded again, and the retry lookup reads
        /// only rows where it is 0.
        /// </summary>
        [Column(Name = "X_RESOLVIDA")]
        public int Resolvido { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DS_ERRO")]
        public string DescricaoErro { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "NR_SERVICO")]
        public TipoServicoEcommerce TipoServico { get; set; }
        #endregion
    }

    public class ExcecaoServico : Exception
    {
        public System.Collections.Generic.List<LogErro> Logs { get; }

        public ExcecaoServico(System.Collections.Generic.List<LogErro> logs)
        {
            Logs = logs;
        }
    }
}
