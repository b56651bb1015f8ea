/*
 * Maps TBL_CONFIGURACOES_SERVER_APP onto ConfiguracoesServerApp with LinqToDB attributes, one
 * property per column and no logic.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.ServerApp
{
    [Table(Name = "TBL_CONFIGURACOES_SERVER_APP")]
    public class ConfiguracoesServerApp
    {
        /// <summary>
        /// Not an identity, so inserts write Codigo as set. CodigoSerie below is the only nullable
        /// value type, so among the non-string columns it alone can hold NULL.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_SERIE")]
        public int? CodigoSerie { get; set; }

        [Column(Name = "DT_ATUALIZACAO_SISTEMA")]
        public DateTime DataAtualizacaoSistema { get; set; }

        [Column(Name = "X_ESTOQUE_IMPORTACAO_DADOS")]
        public bool IsEstoqueImportacaoDados { get; set; }

        [Column(Name = "DS_SERIE_CERTIFICADO")]
        public string SerieCertificado { get; set; }

        [Column(Name = "DS_VERSAO")]
        public string Versao { get; set; }

        [Column(Name = "DS_VERSAO_HASH")]
        public string VersaoHash { get; set; }
    }
}
