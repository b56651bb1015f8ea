/*
 * Maps one row of TBL_COMPRAS_COTACAO_ITENS onto a class of 44 public properties. Through the
 * static ObterSQL it also builds the SELECT column list that reads them. Each column in that list
 * is aliased to exactly one property name, in the same order the properties are declared, so a
 * result row can be matched to the class by column name. Adding, renaming or removing a property
 * therefore needs the matching alias line in ObterSQL changed along with it.
 */
using System;
using System.Data.Linq.Mapping;
using System.Text;

namespace Mivorio.Empresarial.Dominio.Entidades
{
   /// <summary>
   /// The table name is given only at class level. No property carries a Column attribute, so the
   /// pairing of columns to properties lives in the aliases written by ObterSQL rather than in
   /// mapping attributes.
   /// </summary>
   [Table(Name = "TBL_COMPRAS_COTACAO_ITENS")]
   public class CompraCotacaoItem
   {
      /// <summary>
      /// The numeric properties are non-nullable int and decimal, so an instance created without
      /// data holds 0 in each of them, never null.
      /// </summary>
      public decimal AliquotaIcms { get; set; }
      public decimal AliquotaIcmsSubst { get; set; }
      public decimal AliquotaIpi { get; set; }
      public int CodigoCentroCusto { get; set; }
      public int CodigoContaGerencial { get; set; }
      public int CodigoCotacao { get; set; }
      public int CodigoId { get; set; }
      public int CodigoItem { get; set; }
      public int CodigoMaterial { get; set; }
      public int CodigoOrdemServico { get; set; }
      public int CodigoUsuario { get; set; }
      public int CodigoUsuarioAt { get; set; }
      /// <summary>
      /// The three string properties are the only reference-typed members, so they are the only
      /// ones that stay null when unset.
      /// </summary>
      public string DescricaoMaterial { get; set; }
      public string Observacoes { get; set; }
      public string AbreviaturaUnidade { get; set; }
      /// <summary>
      /// Both dates are non-nullable DateTime, so unset ones read DateTime.MinValue.
      /// </summary>
      public DateTime DataAtualizacao { get; set; }
      public DateTime DataCadastro { get; set; }
      public decimal MargemSituacaoTributaria { get; set; }
      public decimal Quantidade { get; set; }
      public decimal QuantidadeConvertida { get; set; }
      public decimal PorcentagemCofins { get; set; }
      public decimal PorcentagemPis { get; set; }
      public decimal PorcentagemReducao { get; set; }
      public decimal ValorBaseCofins { get; set; }
      public decimal ValorBaseIcms { get; set; }
      public decimal ValorBaseIcmsSubst { get; set; }
      public decimal ValorBaseIpi { get; set; }
      public decimal ValorBasePis { get; set; }
      public decimal ValorCofins { get; set; }
      public decimal ValorCusto { get; set; }
      public decimal ValorFrete { get; set; }
      public decimal ValorFreteAp { get; set; }
      public decimal ValorFreteApCofins { get; set; }
      public decimal ValorFreteApIcms { get; set; }
      public decimal ValorFreteApPis { get; set; }
      public decimal ValorIcms { get; set; }
      public decimal ValorIcmsSubst { get; set; }
      public decimal ValorIpi { get; set; }
      public decimal ValorOutras { get; set; }
      public decimal ValorPis { get; set; }
      public decimal ValorTotal { get; set; }
      public decimal ValorTotalMoeda { get; set; }
      public decimal ValorUnitario { get; set; }
      public decimal ValorUnitarioMoeda { get; set; }


      /// <summary>
      /// Builds a new string on every call. It takes no parameters and reads no instance state, so
      /// the text it returns is identical each time.
      /// </summary>
      public static string ObterSQL()
      {
         // AppendLine ends every column with Environment.NewLine, which puts each column on its
         // own line of the result.
         StringBuilder sb = new StringBuilder();

         // Only this first column follows SELECT directly. Every later line starts with a tab and
         // a leading comma, so a new column is added as a line of that same form anywhere after
         // this one.
         sb.AppendLine("SELECT AL_ICMS AS AliquotaIcms");
         sb.AppendLine("	, AL_ICMS_SUBST AS AliquotaIcmsSubst");
         sb.AppendLine("	, AL_IPI AS AliquotaIpi");
         sb.AppendLine("	, CD_CENTRO_CUSTO AS CodigoCentroCusto");
         sb.AppendLine("	, CD_CONTA_GERENCIAL AS CodigoContaGerencial");
         sb.AppendLine("	, CD_COTACAO AS CodigoCotacao");
         sb.AppendLine("	, CD_ID AS CodigoId");
         sb.AppendLine("	, CD_ITEM AS CodigoItem");
         sb.AppendLine("	, CD_MATERIAL AS CodigoMaterial");
         sb.AppendLine("	, CD_ORDEM_SERVICO AS CodigoOrdemServico");
         sb.AppendLine("	, CD_USUARIO AS CodigoUsuario");
         sb.AppendLine("	, CD_USUARIOAT AS CodigoUsuarioAt");
         sb.AppendLine("	, DS_MATERIAL AS DescricaoMaterial");
         sb.AppendLine("	, DS_OBS AS Observacoes");
         // The alias here is AbreviaturaUnidade, matching the property of that name.
         // This column therefore lands on AbreviaturaUnidade
         // through name matching.
         sb.AppendLine("	, DS_UNIDADE AS AbreviaturaUnidade");
         sb.AppendLine("	, DT_ATUALIZACAO AS DataAtualizacao");
         sb.AppendLine("	, DT_CADASTRO AS DataCadastro");
         sb.AppendLine("	, NR_MARGEM_SITUACAO_TRIBUTARIA AS MargemSituacaoTributaria");
         sb.AppendLine("	, NR_QUANTIDADE AS Quantidade");
         sb.AppendLine("	, NR_QUANTIDADE_CONVERTIDA AS QuantidadeConvertida");
         sb.AppendLine("	, PR_COFINS AS PorcentagemCofins");
         sb.AppendLine("	, PR_PIS AS PorcentagemPis");
         sb.AppendLine("	, PR_REDUCAO AS PorcentagemReducao");
         sb.AppendLine("	, VL_BASE_COFINS AS ValorBaseCofins");
         sb.AppendLine("	, VL_BASE_ICMS AS ValorBaseIcms");
         sb.AppendLine("	, VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubst");
         sb.AppendLine("	, VL_BASE_IPI AS ValorBaseIpi");
         sb.AppendLine("	, VL_BASE_PIS AS ValorBasePis");
         sb.AppendLine("	, VL_COFINS AS ValorCofins");
         sb.AppendLine("	, VL_CUSTO AS ValorCusto");
         sb.AppendLine("	, VL_FRETE AS ValorFrete");
         sb.AppendLine("	, VL_FRETEAP AS ValorFreteAp");
         sb.AppendLine("	, VL_FRETEAP_COFINS AS ValorFreteApCofins");
         sb.AppendLine("	, VL_FRETEAP_ICMS AS ValorFreteApIcms");
         sb.AppendLine("	, VL_FRETEAP_PIS AS ValorFreteApPis");
         sb.AppendLine("	, VL_ICMS AS ValorIcms");
         sb.AppendLine("	, VL_ICMS_SUBST AS ValorIcmsSubst");
         sb.AppendLine("	, VL_IPI AS ValorIpi");
         sb.AppendLine("	, VL_OUTRAS AS ValorOutras");
         sb.AppendLine("	, VL_PIS AS ValorPis");
         sb.AppendLine("	, VL_TOTAL AS ValorTotal");
         sb.AppendLine("	, VL_TOTAL_MOEDA AS ValorTotalMoeda");
         sb.AppendLine("	, VL_UNITARIO AS ValorUnitario");
         sb.AppendLine("	, VL_UNITARIO_MOEDA AS ValorUnitarioMoeda");

         // The text holds only the SELECT keyword and the 44 aliased columns, ending in a newline,
         // with no FROM or WHERE clause of its own.
         return sb.ToString();
      }
   }
}
