/*
 * Builds SQL text for material-related reads and changes and hands each statement to the bcd
 * member that comes from the base class. The data covered is materials, default lots and
 * storerooms per branch or subgroup, tax grids, promotions, stock balances, armament serial
 * numbers and traveller quotas. The methods do not depend on each other's state: the only shared
 * member is bcd, and each call creates its own GeradorSql to produce select, insert or update
 * prefixes that the method then completes with a WHERE clause. Integers are interpolated directly,
 * free strings get their single quotes doubled, code strings and code lists are parsed through
 * FormatarCodigo and FormatarListaCodigos, and caller-supplied filter fragments are pasted in as
 * given.
 */
using LinqToDB;
using Mivorio.Mapper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal;
using Mivorio.Empresarial.Entities.Faturamento.Orcamento;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Materiais
{
    public class MaterialRepositorio : RepositorioBasico
    {
        /// <summary>
        /// Passes the repositorioBase dependency on to RepositorioBasico; this class keeps no
        /// fields of its own, so every method works only through bcd.
        /// </summary>
        public MaterialRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase) { }

        public Entities.Materiais.Material BuscarMaterial(long codigoMaterial)
        {
            // The condition text goes to BuscarPorQueryGerador, which supplies the rest of the
            // select; the long is formatted straight into it, so code 57 becomes "CD_MATERIAL =
            // 57".
            return bcd.BuscarPorQueryGerador<Material>(string.Format("CD_MATERIAL = {0}", codigoMaterial));
        }

        public MaterialClassificacaoItem BuscarClassificacaoMaterial(Int32 codigoClassificacao)
        {
            // Same pattern as BuscarMaterial, but keyed on the classification code, so 12 gives
            // the condition "CD_CLASSIFICACAO = 12".
            return bcd.BuscarPorQueryGerador<MaterialClassificacaoItem>(string.Format("CD_CLASSIFICACAO = {0}", codigoClassificacao));
        }

        public Entities.Materiais.Material BuscarMaterialPorCodigoBarra(string codigoBarra)
        {
            // Appends its own WHERE to the column list GeradorSql generates for Material. Single
            // quotes in the barcode are doubled, so an input of A'B is written as 'A''B' and stays
            // one SQL string literal.
            return bcd.BuscarPorQuery<Material>(
                new Mapper.GeradorSql().GerarSqlSelecaoControles<Material>() + "WHERE CD_CODBARRA = '" + codigoBarra?.Replace("'", "''") + "'"
            );
        }

        public Entities.Materiais.Material BuscarMaterialPorCodigoIdentificacao(string codigoIdentificacao)
        {
            // Uses the same quote doubling as the barcode lookup. Only the condition is passed,
            // and BuscarPorQueryGerador builds the select around it.
            return bcd.BuscarPorQueryGerador<Material>("CD_IDENTIFICACAO = '" + codigoIdentificacao?.Replace("'", "''") + "'");
        }

        /// <summary>
        /// Matches DS_MATERIAL against the whole name, so a name that differs only by extra spaces
        /// does not count as a match.
        /// </summary>
        public int VerificarMaterialFoiCadastrado(string nomeProduto)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.AppendLine("SELECT CD_MATERIAL");
            sqlBuilder.AppendLine("FROM TBL_MATERIAIS");
            sqlBuilder.AppendLine("WHERE DS_MATERIAL = '" + nomeProduto?.Replace("'", "''") + "'");

            // When BuscarPorQuery<int?> yields null, the ?? turns it into 0. A result of 0
            // therefore stands for "no material with this exact description", and any other value
            // is the CD_MATERIAL found.
            return bcd.BuscarPorQuery<int?>(sqlBuilder.ToString()) ?? 0;
        }
        
        public int InserirMaterial(Material material)
        {
            // The generated insert and a SELECT of the highest CD_MATERIAL are sent as one batch,
            // so the maximum is read in the same call that inserts the row. ISNULL makes an empty
            // table read as 0. The value returned is whatever Executar yields for that batch.
            string sql = new GeradorSql().GerarSqlInsercaoControles(material);

            return bcd.Executar(sql + ";SELECT ISNULL(MAX(CD_MATERIAL),0) AS MAX FROM TBL_MATERIAIS");
        }

        public int ObterProximoCodigoMaterialDisponivel()
        {
            StringBuilder sqlBuilder = new StringBuilder();

            // The next code is the highest existing code plus one. With codes up to 41 the result
            // is 42; on an empty table MAX is NULL, ISNULL turns it into 0, and the result is 1.
            // Nothing is reserved, so two calls in a row return the same number until a material
            // is inserted.
            sqlBuilder.AppendLine("SELECT ISNULL(MAX(CD_MATERIAL),0)+1 AS MAX");
            sqlBuilder.AppendLine("FROM TBL_MATERIAIS");

            return bcd.BuscarPorQuery<int>(sqlBuilder.ToString());
        }

        public Entities.Materiais.Material BuscarMaterialPorDescricao(string descricao)
        {
            // Same construction as the barcode lookup, but the test is on DS_MATERIAL, and it
            // returns the mapped Material instead of just its code.
            return bcd.BuscarPorQuery<Material>(
                new Mapper.GeradorSql().GerarSqlSelecaoControles<Material>() + "WHERE DS_MATERIAL = '" + descricao?.Replace("'", "''") + "'"
            );
        }

        public int InserirMaterialAgregado(MaterialAgregado materialAgregado)
        {
            // Inserts one aggregate link row built entirely by GeradorSql from the object's
            // properties. The int returned comes from bcd.Inserir.
            return bcd.Inserir(new Mapper.GeradorSql().GerarSqlInsercaoControles(materialAgregado));
        }

        public MaterialCmeSaida BuscarMaterialCmeSaida(Int32 codigoMaterial, Int32 codigoEmpresa)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            // Reads the material's two CME codes from TBL_MATERIAIS_CME_EMPRESA together with
            // their descriptions. TBL_CME is joined twice under different aliases: TBL_CME
            // supplies the FUF description and TBL_CME_1 supplies the DUF description.
            sqlBuilder.AppendLine("SELECT TBL_MATERIAIS_CME_EMPRESA.CD_CME_DUF as CodigoCmeDuf,");
            sqlBuilder.AppendLine("       TBL_MATERIAIS_CME_EMPRESA.CD_CME_FUF as CodigoCmeFuf,");
            sqlBuilder.AppendLine("       TBL_CME_1.DS_CME as DescricaoCmeDuf,");
            sqlBuilder.AppendLine("       TBL_CME.DS_CME as DescricaoCmeFuf,");
            sqlBuilder.AppendLine("       TBL_MATERIAIS.CD_SUBGRUPO as CodigoSubgrupo");
            sqlBuilder.AppendLine("FROM TBL_MATERIAIS");
            // All joins are LEFT, so a material with no CME setup still returns its row with
            // CodigoSubgrupo filled and the CME columns NULL. A material code that does not exist
            // returns no row.
            sqlBuilder.AppendLine("LEFT JOIN TBL_MATERIAIS_CME_EMPRESA ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_CME_EMPRESA.CD_MATERIAL");
            sqlBuilder.AppendLine("LEFT JOIN TBL_CME ON TBL_CME.CD_CME = TBL_MATERIAIS_CME_EMPRESA.CD_CME_FUF");
            sqlBuilder.AppendLine("LEFT JOIN TBL_CME AS TBL_CME_1 ON TBL_MATERIAIS_CME_EMPRESA.CD_CME_DUF = TBL_CME_1.CD_CME");
            sqlBuilder.AppendLine($"WHERE TBL_MATERIAIS.CD_MATERIAL = {codigoMaterial}");

            return bcd.BuscarPorQuery<MaterialCmeSaida>(sqlBuilder.ToString());
        }

        public LotePadraoFilialMaterial BuscarLotePadraoFilialMaterial(Int32 codigoMaterial, Int32 CodigoFilial, Int32 CodigoEmpresa)
        {
            // This method and the eleven that follow share one shape. Buscar finds the default row
            // by material or subgroup plus branch and company, Gravar inserts a new one, and
            // Alterar updates one by its CD_CODIGO. The three key values are interpolated as
            // integers.
            return bcd.BuscarPorQuery<LotePadraoFilialMaterial>(new Mapper.GeradorSql().GerarSqlSelecaoControles<LotePadraoFilialMaterial>()
                + $"WHERE CD_MATERIAL = {codigoMaterial} AND CD_FILIAL = {CodigoFilial} AND CD_EMPRESA = {CodigoEmpresa}");
        }

        public int GravarLotePadraoFilialMaterial(LotePadraoFilialMaterial lotePadrao)
        {
            // Insert text comes from GeradorSql for the whole object. Whether the returned int is
            // the new key is decided by bcd.Inserir.
            return bcd.Inserir(new Mapper.GeradorSql().GerarSqlInsercaoControles(lotePadrao));
        }

        public void AlterarLotePadraoFilialMaterial(LotePadraoFilialMaterial lotePadraoFilialMaterial)
        {
            // The update is limited to CD_CODIGO = Codigo, so the object must carry the code of an
            // existing row. A Codigo that matches no row makes the UPDATE change nothing, and no
            // error is raised here.
            bcd.ExecutarComando(new GeradorSql().GerarSqlAlteracaoControles(lotePadraoFilialMaterial) + $"WHERE CD_CODIGO = {lotePadraoFilialMaterial.Codigo}");
        }

        public LotePadraoFilialSubgrupoMaterial BuscarLotePadraoFilialSubgrupo(Int32 codigoSubgrupo, Int32 CodigoFilial, Int32 CodigoEmpresa)
        {
            // Subgroup counterpart of the material lot lookup; the same branch and company filters
            // apply, keyed on CD_SUBGRUPO.
            return bcd.BuscarPorQuery<LotePadraoFilialSubgrupoMaterial>(new Mapper.GeradorSql().GerarSqlSelecaoControles<LotePadraoFilialSubgrupoMaterial>()
                + $"WHERE CD_SUBGRUPO = {codigoSubgrupo} AND CD_FILIAL = {CodigoFilial} AND CD_EMPRESA = {CodigoEmpresa}");
        }

        public int GravarLotePadraoFilialSubgrupo(LotePadraoFilialSubgrupoMaterial lotePadraoFilialMaterial)
        {
            // Inserts a subgroup-level default lot row generated from the object.
            return bcd.Inserir(new Mapper.GeradorSql().GerarSqlInsercaoControles(lotePadraoFilialMaterial));
        }

        public void AlterarLotePadraoFilialSubgrupo(LotePadraoFilialSubgrupoMaterial lotePadrao)
        {
            // Keyed on Codigo like the material-level update; a Codigo that matches no row leaves
            // the table unchanged.
            bcd.ExecutarComando(new GeradorSql().GerarSqlAlteracaoControles(lotePadrao) + $"WHERE CD_CODIGO = {lotePadrao.Codigo}");
        }

        public AlmoxarifadoPadraoFilialMaterial BuscarAlmoxarifadoPadraoFilialMaterial(Int32 codigoMaterial, Int32 CodigoFilial, Int32 CodigoEmpresa)
        {
            // Storeroom counterpart of the lot lookups, keyed on material, branch and company.
            return bcd.BuscarPorQuery<AlmoxarifadoPadraoFilialMaterial>(new Mapper.GeradorSql().GerarSqlSelecaoControles<AlmoxarifadoPadraoFilialMaterial>()
                + $"WHERE CD_MATERIAL = {codigoMaterial} AND CD_FILIAL = {CodigoFilial} AND CD_EMPRESA = {CodigoEmpresa}");
        }

        public int GravarAlmoxarifadoPadraoFilialMaterial(AlmoxarifadoPadraoFilialMaterial almoxarifadoPadrao)
        {
            // Inserts a material-level default storeroom row generated from the object.
            return bcd.Inserir(new Mapper.GeradorSql().GerarSqlInsercaoControles(almoxarifadoPadrao));
        }

        public void AlterarAlmoxarifadoPadraoFilialMaterial(AlmoxarifadoPadraoFilialMaterial almoxarifadoPadrao)
        {
            // Changes only the row whose CD_CODIGO equals Codigo.
            bcd.ExecutarComando(new GeradorSql().GerarSqlAlteracaoControles(almoxarifadoPadrao) + $"WHERE CD_CODIGO = {almoxarifadoPadrao.Codigo}");
        }

        public AlmoxarifadoPadraoFilialSubgrupoMaterial BuscarAlmoxarifadoPadraoFilialSubgrupo(Int32 codigoSubgrupo, Int32 CodigoFilial, Int32 CodigoEmpresa)
        {
            // Subgroup-level storeroom default, filtered by subgroup, branch and company.
            return bcd.BuscarPorQuery<AlmoxarifadoPadraoFilialSubgrupoMaterial>(new Mapper.GeradorSql().GerarSqlSelecaoControles<AlmoxarifadoPadraoFilialSubgrupoMaterial>()
                + $"WHERE CD_SUBGRUPO = {codigoSubgrupo} AND CD_FILIAL = {CodigoFilial} AND CD_EMPRESA = {CodigoEmpresa}");
        }

        public int GravarAlmoxarifadoPadraoFilialSubgrupo(AlmoxarifadoPadraoFilialSubgrupoMaterial almoxarifadoPadrao)
        {
            // Inserts a subgroup-level default storeroom row.
            return bcd.Inserir(new Mapper.GeradorSql().GerarSqlInsercaoControles(almoxarifadoPadrao));
        }

        public void AlterarAlmoxarifadoPadraoFilialSubgrupo(AlmoxarifadoPadraoFilialSubgrupoMaterial almoxarifadoPadrao)
        {
            // Keyed on Codigo; the other columns written come from GeradorSql.
            bcd.ExecutarComando(new GeradorSql().GerarSqlAlteracaoControles(almoxarifadoPadrao) + $"WHERE CD_CODIGO = {almoxarifadoPadrao.Codigo}");
        }

        public DadosGradeTributariaItem BuscarGradeTributaria(string filtro, int codigoClassificacao)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.AppendLine("SELECT CD_GRADE As CodigoGrade,");
            sqlBuilder.AppendLine("       TBL_GRADE_TRIBUTARIA_ITENS.CD_ESTADO As CodigoEstado,");
            // codigoClassificacao is not used as a filter here. It is echoed back as a constant
            // column, so every returned row carries it in CodigoClassificacaoEntidade whatever
            // filtro selects.
            sqlBuilder.AppendLine($"       {codigoClassificacao} AS CodigoClassificacaoEntidade,");
            sqlBuilder.AppendLine("       DS_UF As DescricaoUf,");
            sqlBuilder.AppendLine("       DS_OBSERVACOES As Observacoes,");
            sqlBuilder.AppendLine("       CD_CME_SIMPLES_REMESSA As CodigoSimplesRemessa,");
            sqlBuilder.AppendLine("       TBL_CME.DS_CME As DescricaoSimplesRemessa,");
            sqlBuilder.AppendLine("       CD_CME_SAIDA As CodigoCmeSaida ,");
            // IsNull prefers the simple-remessa CME description and falls back to the exit CME
            // description. A row with both codes set therefore shows the remessa text under
            // DescricaoCmeSaida.
            sqlBuilder.AppendLine("       IsNull(TBL_CME_SAIDA_REMESSA.DS_CME, TBL_CME_SAIDA.DS_CME) As DescricaoCmeSaida,");
            sqlBuilder.AppendLine("       CD_CME_ENTRADA As CodigoCmeEntrada,");
            sqlBuilder.AppendLine("       TBL_CME_ENTRADA.DS_CME As DescricaoCmeEntrada,");
            sqlBuilder.AppendLine("       AL_ICMS As AliquotaIcms,");
            sqlBuilder.AppendLine("       AL_ICMS_SUBST As AliquotaIcmsSubstituto,");
            sqlBuilder.AppendLine("       AL_ICMS_MARGEM_LUCRO As AliquotaIcmsMargemLucro,");
            sqlBuilder.AppendLine("       NR_PERCENTUAL_RED_ICMS As PercentualReducaoIcms,");
            sqlBuilder.AppendLine("       NR_PERCENTUAL_RED_ICMSST As PercentualReducaoIcmsSt,");
            sqlBuilder.AppendLine("       NR_MARGEM_SITUACAO_TRIBUTARIA As MargemSituacaoTributaria,");
            sqlBuilder.AppendLine("       NR_MARGEM_SITUACAO_TRIBUTARIA_AJUSTAVEL As MargemSituacaoTributariaAjustavel,");
            sqlBuilder.AppendLine("       NR_MARGEM_LUCRO As MargemLucro,  ");
            sqlBuilder.AppendLine("       VL_PAUTA As ValorPauta,");
            sqlBuilder.AppendLine("       AL_PIS As AliquotaPis,");
            sqlBuilder.AppendLine("       AL_COFINS As AliquotaConfins");
            sqlBuilder.AppendLine("FROM DBO.TBL_GRADE_TRIBUTARIA_ITENS");
            // The INNER JOIN on states drops grid rows whose CD_ESTADO has no state record. The
            // CME joins are LEFT, so a missing CME code only leaves its description NULL.
            sqlBuilder.AppendLine("INNER JOIN dbo.TBL_ENDERECO_ESTADOS WITH (NOLOCK) ON dbo.TBL_GRADE_TRIBUTARIA_ITENS.CD_ESTADO = dbo.TBL_ENDERECO_ESTADOS.CD_ESTADO");
            sqlBuilder.AppendLine("LEFT OUTER JOIN dbo.TBL_CME ON dbo.TBL_GRADE_TRIBUTARIA_ITENS.CD_CME_SIMPLES_REMESSA = dbo.TBL_CME.CD_CME");
            sqlBuilder.AppendLine("LEFT OUTER JOIN dbo.TBL_CME TBL_CME_SAIDA_REMESSA ON dbo.TBL_GRADE_TRIBUTARIA_ITENS.CD_CME_SIMPLES_REMESSA = TBL_CME_SAIDA_REMESSA.CD_CME");
            sqlBuilder.AppendLine("LEFT OUTER JOIN dbo.TBL_CME TBL_CME_SAIDA ON dbo.TBL_GRADE_TRIBUTARIA_ITENS.CD_CME_SAIDA = TBL_CME_SAIDA.CD_CME");
            sqlBuilder.AppendLine("LEFT OUTER JOIN dbo.TBL_CME TBL_CME_ENTRADA ON dbo.TBL_GRADE_TRIBUTARIA_ITENS.CD_CME_SIMPLES_REMESSA = TBL_CME_ENTRADA.CD_CME");
            // The text built so far ends after the joins and has no WHERE. filtro must therefore
            // carry the whole clause, keyword included, and it is appended exactly as given. An
            // empty filtro returns every grid row.
            sqlBuilder.AppendLine($"{filtro}");

            return this.bcd.BuscarPorQuery<DadosGradeTributariaItem>(sqlBuilder.ToString());
        }

        public int InserirMaterialFichaTecnica(MaterialFichaTecnica materialItemConsumo)
        {
            // Inserts one technical-sheet row built by GeradorSql from materialItemConsumo.
            return this.bcd.Inserir(new GeradorSql().GerarSqlInsercaoControles(materialItemConsumo));
        }

        public void AtualizarValorReposicaoFichaTecnicaEntradas(decimal valor, int codigoMaterial)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("UPDATE TBL_MATERIAIS_FICHA_TECNICA");
            // decimal.ToString() uses the current culture. Under a culture with a comma as the
            // decimal separator, 1234,5 comes out as "1234,5"; removing dots changes nothing, and
            // the comma becomes the dot SQL expects, giving 1234.5.
            query.AppendLine("SET VL_CUSTO = " + valor.ToString().Replace(".", "").Replace(",", "."));
            // The filter is on CD_MATERIAL_FICHA_TECNICA, the material as a component, with no
            // filter on the owning material. Every technical sheet that uses this component
            // receives the new cost.
            query.AppendLine($"WHERE CD_MATERIAL_FICHA_TECNICA = {codigoMaterial}");
            // Only rows whose CD_TIPO_CUSTO is 4 change; cost rows of other types for the same
            // component keep their values.
            query.AppendLine("AND CD_TIPO_CUSTO = 4");

            this.bcd.ExecutarComando(query.ToString());
        }

        public int BuscarCodigoClassificacao(int codigoEntidade)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT CASE");
            // The supplier classification wins only when that classification has
            // X_GRADE_TRIBUTARIA = 1. Because it is reached through a LEFT JOIN, an entity without
            // a supplier classification gets a NULL flag, fails the WHEN, and falls to its own
            // CD_CLASSIFICACAO.
            query.AppendLine("           WHEN TBL_ENTIDADES_CLASSIFICACAO_FORNECEDOR.X_GRADE_TRIBUTARIA = 1 THEN TBL_ENTIDADES_CLASSIFICACAO_FORNECEDOR.CD_CLASSIFICACAO");
            query.AppendLine("           ELSE TBL_ENTIDADES_CLASSIFICACAO.CD_CLASSIFICACAO");
            query.AppendLine("       END AS CodigoClassificao");
            query.AppendLine("FROM TBL_ENTIDADES");
            // The INNER JOIN means an entity whose own classification code has no record returns
            // no row at all.
            query.AppendLine("INNER JOIN TBL_ENTIDADES_CLASSIFICACAO ON TBL_ENTIDADES.CD_CLASSIFICACAO = TBL_ENTIDADES_CLASSIFICACAO.CD_CLASSIFICACAO");
            query.AppendLine("LEFT OUTER JOIN dbo.TBL_ENTIDADES_CLASSIFICACAO AS TBL_ENTIDADES_CLASSIFICACAO_FORNECEDOR WITH (NOLOCK) ON TBL_ENTIDADES.CD_CLASSIFICACAO_FORNECEDOR = TBL_ENTIDADES_CLASSIFICACAO_FORNECEDOR.CD_CLASSIFICACAO");
            query.AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}");
            return this.bcd.BuscarPorQuery<int>(query.ToString());
        }

        /// <summary>
        /// Resolves a default lot for a company and branch in two steps: first the lot set on the
        /// material itself, then the lot set on its subgroup. It returns 0 when neither is found.
        /// </summary>
        public int OterCodigoLotePadraoMaterial(int codigoMaterial, int codigoEmpresa, int codigoFilial) 
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial");
            query.AppendLine("	 , TBL_MATERIAIS.CD_SUBGRUPO AS CodigoSubgrupo");
            query.AppendLine("	 , TBL_LOTES_PADRAO_FILIAL_MATERIAL.CD_LOTE AS CodigoLote");
            // The material is the driving table and the lot join is LEFT. A material with no lot
            // setup still returns a row that carries its subgroup, so only an unknown material
            // code gives a null result.
            query.AppendLine("FROM TBL_MATERIAIS WITH (NOLOCK)");
            query.AppendLine("LEFT JOIN TBL_LOTES_PADRAO_FILIAL_MATERIAL WITH (NOLOCK)");
            query.AppendLine("	ON TBL_LOTES_PADRAO_FILIAL_MATERIAL.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            query.AppendLine($"    AND TBL_LOTES_PADRAO_FILIAL_MATERIAL.CD_EMPRESA = {codigoEmpresa}");
            query.AppendLine($"    AND TBL_LOTES_PADRAO_FILIAL_MATERIAL.CD_FILIAL = {codigoFilial}");
            query.AppendLine($"WHERE TBL_MATERIAIS.CD_MATERIAL = {codigoMaterial}");

            var result = bcd.BuscarPorQuery<dynamic>(query.ToString());

            if (result == null)
            {
                // Unknown material: the method returns 0 without running the subgroup query.
                return 0;
            }

            // A positive lot on the material wins and ends the method. Otherwise the
            // CodigoSubgrupo read from the same row drives the second query.
            if (result.CodigoLote > 0)
            {
                return result.CodigoLote;
            }
            
            // Clearing the builder reuses it for the second statement, so none of the first
            // query's text leaks into the subgroup lookup.
            query.Clear();
            query.AppendLine("SELECT CD_LOTE AS CodigoLote");
            query.AppendLine("FROM TBL_LOTES_PADRAO_FILIAL_SUBGRUPO");
            query.AppendLine($"WHERE CD_SUBGRUPO = {result.CodigoSubgrupo}");
            query.AppendLine($"    AND CD_EMPRESA = {codigoEmpresa}");
            query.AppendLine($"    AND CD_FILIAL = {codigoFilial}");

            var resultSubgrupo = bcd.BuscarPorQuery<dynamic>(query.ToString());

            if (resultSubgrupo != null)
            {
                // The subgroup lot counts only when it is positive. A missing subgroup row and a
                // non-positive lot both fall through to 0.
                if (resultSubgrupo.CodigoLote > 0)
                {
                    return resultSubgrupo.CodigoLote;
                }
            }

            return 0;
        }

        public bool ValidarMaterialFilialPermitida(int codigoMaterial, int codigoFilial)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            // Reads from SEL_MATERIAIS. The column list is the same whatever the outcome; the
            // answer depends on whether the filters below let a row through, as converted by
            // BuscarPorQuery<bool>.
            sqlBuilder.AppendLine("SELECT CD_MATERIAL,");
            sqlBuilder.AppendLine("       DS_MATERIAL,");
            sqlBuilder.AppendLine("       DS_MATERIAL_NF,");
            sqlBuilder.AppendLine("       X_LEMBRETE_VENDA_OBS,");
            sqlBuilder.AppendLine("       CD_IDENTIFICACAO,");
            sqlBuilder.AppendLine("       CD_GRADE_TRIBUTARIA,");
            sqlBuilder.AppendLine("       CD_GRADE_TRIBUTARIA_SUBGRUPO,");
            sqlBuilder.AppendLine("       X_AGROTOXICO,");
            sqlBuilder.AppendLine("       DS_ABREVIATURA,");
            sqlBuilder.AppendLine("       AL_IPI,");
            sqlBuilder.AppendLine("       VL_VENDA,");
            sqlBuilder.AppendLine("       NR_PERCENTUAL_RED_ICMS,");
            sqlBuilder.AppendLine("       NR_PERCENTUAL_COMISSAO,");
            sqlBuilder.AppendLine("       NR_CERTIFICADO,");
            sqlBuilder.AppendLine("       DS_UF_CERTIFICADO,");
            sqlBuilder.AppendLine("       X_CONTROLADO,");
            sqlBuilder.AppendLine("       DS_OBS,");
            sqlBuilder.AppendLine("       DS_OBSNF,");
            sqlBuilder.AppendLine("       ISNULL(X_EXIBIR_OBSERVACAO_RENASEM, 0) AS X_EXIBIR_OBSERVACAO_RENASEM,");
            sqlBuilder.AppendLine("       X_CALCULA_METRO_CUBICO,");
            sqlBuilder.AppendLine("       X_CALCULA_METRO_QUADRADO,");
            sqlBuilder.AppendLine("       X_CALCULA_METRO_LINEAR,");
            sqlBuilder.AppendLine("       VL_VENDA_DOIS,");
            sqlBuilder.AppendLine("       CD_TIPO_ITEM,");
            sqlBuilder.AppendLine("       CD_CONTROLE_ARMAMENTO,");
            sqlBuilder.AppendLine("       X_RETEM_PIS_COFINS,");
            sqlBuilder.AppendLine("       NR_PERCENTUAL_RET_PIS,");
            sqlBuilder.AppendLine("       NR_PERCENTUAL_RET_COFINS");
            sqlBuilder.AppendLine("FROM DBO.SEL_MATERIAIS");
            sqlBuilder.AppendLine($"WHERE  CD_MATERIAL = {codigoMaterial}");
            // Inactive materials are filtered out by X_ATIVO = 1 before the branch test is
            // considered.
            sqlBuilder.AppendLine("  AND (X_ATIVO = 1)");
            // CD_FILIAL_MATERIAL is either NULL, which lets any branch through, or a branch list
            // with semicolons. For branch 3, a value of "3" matches the equality test, "1;3"
            // matches '%;3%', and "3;8" matches '%3;%'.
            sqlBuilder.AppendLine("  AND (CD_FILIAL_MATERIAL IS NULL");
            sqlBuilder.AppendLine($"       OR CD_FILIAL_MATERIAL = '{codigoFilial}'");
            sqlBuilder.AppendLine($"       OR CD_FILIAL_MATERIAL LIKE '%;{codigoFilial}%'");
            sqlBuilder.AppendLine($"       OR CD_FILIAL_MATERIAL LIKE '%{codigoFilial};%')");

            return this.bcd.BuscarPorQuery<bool>(sqlBuilder.ToString());
        }

        public bool ExisteMaterialControladoNaNota(int codigoLancamento, OrigemLancamento origemLancamento)
        {
            string tabelaNota;
            string campoWhere;
            // Only two origins have a table. Faturamento invoices use TBL_NOTAS_FATURAMENTO_ITENS
            // keyed by CD_LANCAMENTO, and emitted exit invoices use TBL_NOTAS_EMITIDAS_ITENS keyed
            // by CD_NOTA. Any other origin returns false without touching the database.
            switch (origemLancamento)
            {
                case OrigemLancamento.NotasDeFaturamento:
                    tabelaNota = "FATURAMENTO";
                    campoWhere = "CD_LANCAMENTO";
                    break;
                case OrigemLancamento.NotasEmitidasSaidas:
                    tabelaNota = "EMITIDAS";
                    campoWhere = "CD_NOTA";
                    break;
                default: return false;
            }

            StringBuilder query = new StringBuilder();
            query.AppendLine($"SELECT X_CONTROLADO FROM TBL_MATERIAIS");
            // The table and column names are assembled only from the literals chosen in the
            // switch, so NotasEmitidasSaidas yields TBL_NOTAS_EMITIDAS_ITENS and a WHERE on
            // NOTA.CD_NOTA.
            query.AppendLine($"INNER JOIN TBL_NOTAS_{tabelaNota}_ITENS NOTA ON TBL_MATERIAIS.CD_MATERIAL=NOTA.CD_MATERIAL");
            // The X_CONTROLADO = 1 filter means any returned row carries 1. An invoice whose items
            // are all uncontrolled returns no row.
            query.AppendLine($"WHERE NOTA.{campoWhere}={codigoLancamento} AND TBL_MATERIAIS.X_CONTROLADO=1");

            return this.bcd.BuscarPorQuery<bool>(query.ToString());
        }

        public MaterialUnidade ObterMaterialUnidade(int codigoUnidade)
        {
            // Looks up by key value only; how the int becomes a condition is left to
            // BuscarPorQueryGerador.
            return bcd.BuscarPorQueryGerador<MaterialUnidade>(codigoUnidade);
        }

        public Cme ObterNatureza(int codigoCme)
        {
            // Same key-based lookup as ObterMaterialUnidade, applied to the Cme entity.
            return bcd.BuscarPorQueryGerador<Cme>(codigoCme);
        }

        public string ObterOperacaoFiscal(int codigoOperacao)
        {
            // Returns only the DS_GRUPO column of the fiscal operation, not the whole record.
            string sql = $"SELECT DS_GRUPO from TBL_OPERACAO_FISCAL WHERE CD_OPERACAO_FISCAL = {codigoOperacao}";
            return bcd.BuscarPorQuery<string>(sql);
        }
        
        public void GravarMaterial(Entities.Materiais.Material material)
        {
            // Writes the same generated insert as InserirMaterial, but through Query and without
            // the MAX read, so no code comes back to the caller.
            this.bcd.Query(new Mapper.GeradorSql().GerarSqlInsercaoControles(material));
        }

        public int ObterCodigoMaterialPorCodigoIdentificacao(long codigoIdentificacao)
        {
            // Maps an identification code to a material through
            // TBL_MATERIAIS_CODIGOS_IDENTIFICACAO rather than through CD_IDENTIFICACAO on
            // TBL_MATERIAIS.
            string query = $"select CD_MATERIAL FROM TBL_MATERIAIS_CODIGOS_IDENTIFICACAO WHERE CD_IDENTIFICACAO = {codigoIdentificacao}";

            return this.bcd.BuscarPorQuery<int>(query);
        }

        public decimal ObterValorMaterialPromocionalAtivo(int codigoMaterial, DateTime dataAtual)
        {
            // The "s" format writes the date as culture-independent yyyy-MM-ddTHH:mm:ss text.
            // CONVERT(date, ...) then drops the time, and BETWEEN is inclusive, so a promotion
            // counts on its first and last days.
            string query = $"select VL_PROMOCIONAL from TBL_MATERIAIS_PROMOCAO WHERE CD_MATERIAL = {codigoMaterial} AND (CONVERT(date, '{dataAtual.ToString("s")}') BETWEEN DT_INICIO AND DT_FIM)";

            return this.bcd.BuscarPorQuery<decimal>(query);
        }

        public decimal ObterValorMaterialPromocionalAtivoFormaPagamento(long codigoMaterial, DateTime dataAtual, int codigoFormaPagamento)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine($"SELECT VL_PROMOCIONAL ");
            query.AppendLine($"FROM TBL_MATERIAIS_PROMOCAO ");
            query.AppendLine($"WHERE CD_MATERIAL = {codigoMaterial}");
            // Same date handling as ObterValorMaterialPromocionalAtivo, with the extra condition
            // that the promotion belongs to the given payment form.
            query.AppendLine($"  AND (CONVERT(date, '" + dataAtual.ToString("s")+ "') BETWEEN DT_INICIO AND DT_FIM)");
            query.AppendLine($"  AND CD_FORMA_PAGAMENTO = {codigoFormaPagamento}");

            return this.bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        public MaterialAlmoxarifado BuscarAlmoxarifado(int codigo)
        {
            // Key lookup of a storeroom; the int is passed as is to BuscarPorQueryGerador.
            return bcd.BuscarPorQueryGerador<MaterialAlmoxarifado>(codigo);
        }

        public Lote BuscarLote(int codigo)
        {
            // Key lookup of a lot record.
            return bcd.BuscarPorQueryGerador<Lote>(codigo);
        }

        public dynamic BuscarLoteComCadastroMaisAntigo(int codigoFilial, int codigoEmpresa, string codigoLoteIndisponivel, string codigoMaterial)
        {
            var sql = new StringBuilder();

            // Picks one lot of the material that still has a positive balance in the company and
            // branch. TOP 1 together with ORDER BY CD_LOTE ASC picks the lowest lot code among
            // those left.
            sql.AppendLine("SELECT TOP 1 TBL_LOTES.DS_LOTE,");
            sql.AppendLine("             TBL_LOTES.CD_LOTE");
            sql.AppendLine("FROM TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES");
            sql.AppendLine("LEFT OUTER JOIN TBL_LOTES ON TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_LOTE = TBL_LOTES.CD_LOTE");
            // The material code arrives as text and is parsed by FormatarCodigo. A value that is
            // not an integer throws before any SQL is sent.
            sql.AppendLine("WHERE TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_MATERIAL = " + FormatarCodigo(codigoMaterial));
            // Only an exactly empty string skips the exclusion. Any other value is split on commas
            // and parsed entry by entry, so "12, ,15" becomes "Not In (12,15)".
            if (codigoLoteIndisponivel != "")
            {
                sql.AppendLine("  AND TBL_LOTES.CD_LOTE Not In (" + FormatarListaCodigos(codigoLoteIndisponivel, ',', ",") + ")");
            }
            sql.AppendLine($"  AND TBL_LOTES.CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"  AND TBL_LOTES.CD_FILIAL = {codigoFilial}");
            sql.AppendLine("GROUP BY TBL_LOTES.CD_LOTE, TBL_LOTES.DS_LOTE");
            // The balance is total entries minus total exits per lot. A lot with 10 in and 10 out
            // is dropped, while one with 10 in and 3 out is kept.
            sql.AppendLine("HAVING SUM(TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.NR_ENTRADA) - SUM(TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.NR_SAIDA) > 0");
            sql.AppendLine("ORDER BY TBL_LOTES.CD_LOTE ASC");

            // The untyped BuscarTodosPorQuery returns the rows as they are, so callers read
            // DS_LOTE and CD_LOTE by column name from a result of at most one row.
            return bcd.BuscarTodosPorQuery(sql.ToString());
        }

        public int VerificarProdutoEmPromocao(int codigoEmpresa, int codigoFilial, string dataPromocao, int codigoMaterial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(*) AS TOTAL ");
            sql.AppendLine("FROM SEL_MATERIAIS_PROMOCAO ");
            // The same date string is converted twice by
            // UtilitarioData.FormatarStringParaDataUniversal and placed in quotes. The start date
            // is reduced to a date before comparing, while DT_FIM is compared as stored.
            sql.AppendLine("WHERE (CONVERT(DATE,DT_INICIO) <= CONVERT(DATE, '" + UtilitarioData.FormatarStringParaDataUniversal(dataPromocao) + "') AND DT_FIM >= CONVERT(DATE,'" + UtilitarioData.FormatarStringParaDataUniversal(dataPromocao) + "')) ");
            // A promotion with NULL company or NULL branch applies to every company or branch, so
            // those rows are counted alongside the exact matches.
            sql.AppendLine($"AND (CD_EMPRESA IS NULL OR CD_EMPRESA = {codigoEmpresa}) ");
            sql.AppendLine($"AND (CD_FILIAL IS NULL OR CD_FILIAL = {codigoFilial}) ");
            sql.AppendLine($"AND (CD_MATERIAL = {codigoMaterial}) ");

            // Returns how many promotions cover the date for this material; 0 means none.
            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public int BuscarQuantidadeProdutosRalsarex()
        {
            var sql = new StringBuilder();

            // Counts materials whose brand description contains any of three fixed text patterns.
            // The INNER JOIN leaves out materials with no brand.
            sql.AppendLine("SELECT COUNT(*)");
            sql.AppendLine("FROM TBL_MATERIAIS");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_MARCA ON TBL_MATERIAIS_MARCA.CD_MARCA = TBL_MATERIAIS.CD_MARCA");
            sql.AppendLine("WHERE DS_MARCA LIKE '%ACCERA%' OR ");
            sql.AppendLine("      DS_MARCA LIKE '%RALSAREX%' OR ");
            sql.AppendLine("      DS_MARCA LIKE '%MSD%'");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public List<MaterialDadosEstoqueParcial> RetornarDadosEstoqueParcial(int codigoUsuario, string codigoMaterial)
        {
            var sql = new StringBuilder();

            // The constant 0 column fills SelecionarLinhaGrid for every row. Positive material
            // codes that are not services and are tied to the user are listed.
            sql.AppendLine("SELECT 0 AS SelecionarLinhaGrid, ");
            sql.AppendLine("       CD_MATERIAL as CodigoMaterial, ");
            sql.AppendLine("       DS_MATERIAL as DescricaoMaterial, ");
            sql.AppendLine("       DS_ABREVIATURA as DescricaoAbreveatura ");
            sql.AppendLine("FROM SEL_MATERIAIS ");
            sql.AppendLine("WHERE CD_MATERIAL > 0 AND X_SERVICO = 0 ");
            sql.AppendLine($"AND CD_USUARIO = {codigoUsuario} ");
            
            // An empty string adds no material condition. Otherwise the list is split on
            // semicolons and each entry is parsed, so "5;7" appends "AND CD_MATERIAL = 5 OR
            // CD_MATERIAL = 7".
            if (codigoMaterial != "")
            {
                sql.AppendLine("AND CD_MATERIAL = " + FormatarListaCodigos(codigoMaterial, ';', " OR CD_MATERIAL = "));
            }

            var resultado = this.bcd.BuscarTodosPorQuery<MaterialDadosEstoqueParcial>(sql.ToString());

            return resultado.ToList();
        }

        public void AtualizaDatasPromocoes(DateTime dataInicio, DateTime dataFim, List<int>registrosSelecionados)
        { 
            // The ids are joined with commas, so a list of 4 and 9 produces "IN (4,9)".
            string registrosSelecionadosString = string.Join(",", registrosSelecionados.Select(x => x.ToString()).ToArray());

            StringBuilder query = new StringBuilder();

            query.Append("UPDATE TBL_MATERIAIS_PROMOCAO ");
            // Both dates go through the "s" format and CONVERT(DATE, ...), so only the day is
            // stored and any time of day on the DateTime arguments is discarded.
            query.Append("   SET DT_INICIO = CONVERT(DATE, '" + dataInicio.ToString("s") + "'), ");
            query.Append("       DT_FIM = CONVERT(DATE, '" + dataFim.ToString("s") + "') ");
            query.Append(" WHERE CD_ID IN (" + registrosSelecionadosString + ")");

            this.bcd.ExecutarComando(query.ToString());
        }

        public decimal ObterValorCustoTabelaPrecoMaterial(int codigoTabela, int codigoItem)
        {
            StringBuilder query = new StringBuilder();
            // Reads the cost of one item of one price table from the SEL_TABELA_PRECOS_ITENS_CUSTO
            // view.
            query.AppendLine("SELECT VL_CUSTO ");
            query.AppendLine("FROM SEL_TABELA_PRECOS_ITENS_CUSTO ");
            query.AppendLine($"WHERE CD_TABELA_PRECO = {codigoTabela}");
            query.AppendLine($"  AND CD_ITEM = {codigoItem}");

            return this.bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        public int ObterLotePadraoProdutoConsumo(int codigoMateiral, int codigoItem)
        {
            StringBuilder query = new StringBuilder();
            // For a material and one item of its technical sheet, returns the default lot of the
            // component material. The lot set on the component itself comes first, and the lot set
            // on the component's subgroup is used when that is NULL.
            query.AppendLine("SELECT ISNULL(LOTE_PRODUTO.CD_LOTE, LOTE_SUB_GRUPO.CD_LOTE) AS CD_LOTE");
            query.AppendLine("FROM TBL_MATERIAIS AS MATERIAIS");
            query.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA AS FICHA_TECNICA ON FICHA_TECNICA.CD_MATERIAL = MATERIAIS.CD_MATERIAL");
            query.AppendLine("LEFT JOIN TBL_LOTES_PADRAO_FILIAL_MATERIAL AS LOTE_PRODUTO ON LOTE_PRODUTO.CD_MATERIAL = FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            query.AppendLine("LEFT JOIN TBL_MATERIAIS AS MATERIAIS_FICHA_TECNICA ON MATERIAIS_FICHA_TECNICA.CD_MATERIAL = FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            query.AppendLine("LEFT JOIN TBL_MATERIAIS_SUBGRUPO AS SUB_GRUPO ON SUB_GRUPO.CD_SUBGRUPO = MATERIAIS_FICHA_TECNICA.CD_SUBGRUPO");
            query.AppendLine("LEFT JOIN TBL_LOTES_PADRAO_FILIAL_SUBGRUPO AS LOTE_SUB_GRUPO ON LOTE_SUB_GRUPO.CD_SUBGRUPO = SUB_GRUPO.CD_SUBGRUPO");
            // The FICHA_TECNICA.CD_ITEM test sits in the WHERE, so a material without that sheet
            // item returns no row even though the joins are LEFT.
            query.AppendLine($"WHERE MATERIAIS.CD_MATERIAL = {codigoMateiral} AND FICHA_TECNICA.CD_ITEM = {codigoItem}");

            return this.bcd.BuscarPorQuery<int>(query.ToString());
        }

        public int ObterAlmoxarifadoPadraoProdutoConsumo(int codigoMateiral, int codigoItem)
        {
            StringBuilder query = new StringBuilder();
            // Three levels are checked in order: the storeroom on the sheet row, then the
            // component's default storeroom, then the default storeroom of the component's
            // subgroup. For example, a NULL sheet value with a component default of 4 yields 4.
            query.AppendLine("SELECT ISNULL(ISNULL(FICHA_TECNICA.CD_ALMOXARIFADO, ALMOXARIFADO_PRODUTO.CD_ALMOXARIFADO), ALMOXARIFADO_SUB_GRUPO.CD_ALMOXARIFADO) AS CD_ALMOXARIFADO");
            query.AppendLine("FROM TBL_MATERIAIS AS MATERIAIS");
            query.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA AS FICHA_TECNICA ON FICHA_TECNICA.CD_MATERIAL = MATERIAIS.CD_MATERIAL");
            query.AppendLine("LEFT JOIN TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL AS ALMOXARIFADO_PRODUTO ON ALMOXARIFADO_PRODUTO.CD_MATERIAL = FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            query.AppendLine("LEFT JOIN TBL_MATERIAIS AS MATERIAIS_FICHA_TECNICA ON MATERIAIS_FICHA_TECNICA.CD_MATERIAL = FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            query.AppendLine("LEFT JOIN TBL_MATERIAIS_SUBGRUPO AS SUB_GRUPO ON SUB_GRUPO.CD_SUBGRUPO = MATERIAIS_FICHA_TECNICA.CD_SUBGRUPO");
            query.AppendLine("LEFT JOIN TBL_ALMOXARIFADOS_PADRAO_FILIAL_SUBGRUPO AS ALMOXARIFADO_SUB_GRUPO ON ALMOXARIFADO_SUB_GRUPO.CD_SUBGRUPO = SUB_GRUPO.CD_SUBGRUPO");
            // As in the lot version, the item filter in the WHERE means a missing sheet item
            // returns no row.
            query.AppendLine($"WHERE MATERIAIS.CD_MATERIAL = {codigoMateiral} AND FICHA_TECNICA.CD_ITEM = {codigoItem}");

            return this.bcd.BuscarPorQuery<int>(query.ToString());
        }

        public string ObterEstoqueAtualProduto(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            // Only builds the SQL text and does not run it; BuscarQuantidadeDisponivel executes
            // it. Any change to the column or filters here changes that method's result too.
            return new StringBuilder()
            .AppendLine("SELECT TOP 1 NR_ESTOQUE as NumeroEstoque")
            .AppendLine("FROM SEL_CONSULTA_ESTOQUE_KARDEX")
            .AppendLine($"WHERE CD_MATERIAL = {codigoMaterial}")
            .AppendLine($"AND CD_EMPRESA = {codigoEmpresa}")
            .AppendLine($"AND CD_FILIAL = {codigoFilial}")
            .ToString();
        }

        public decimal BuscarQuantidadeDisponivel(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            // Reuses the text from ObterEstoqueAtualProduto and reads its NR_ESTOQUE as a decimal.
            string query = ObterEstoqueAtualProduto(codigoMaterial, codigoEmpresa, codigoFilial);
            return this.bcd.BuscarPorQuery<decimal>(query);
        }

        public decimal ObterNumeroDosagemUnidadeProduto(int codigoMaterial)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT NR_DOSAGEM ");
            query.AppendLine("FROM TBL_MATERIAIS ");
            // The INNER JOIN to the unit table means a material without a valid CD_UNIDADE returns
            // no row.
            query.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ON TBL_MATERIAIS.CD_UNIDADE = TBL_MATERIAIS_UNIDADE.CD_UNIDADE");
            query.AppendLine($"WHERE CD_MATERIAL = {codigoMaterial}");

            return this.bcd.BuscarPorQuery<decimal>(query.ToString());
        }

        public decimal RetornaValorUnitarioTabelaPrecoFilial(int codigoEmpresa, int codigoFilial, int codigoMaterial)
        {
            // The SQL comes from RetornaSqlValorUnitarioTabelaPrecoFilial, so the filters for
            // active table, branch and positive price live there.
            string query = RetornaSqlValorUnitarioTabelaPrecoFilial(codigoEmpresa, codigoFilial, codigoMaterial);

            return this.bcd.BuscarPorQuery<decimal>(query);
        }

        public List<MaterialConsumo> ObterListaMaterialConsumo(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT CD_ENTRADA as CodigoLancamento,");
            sql.AppendLine("       CD_MATERIAL as CodigoMaterial,");
            sql.AppendLine("       DS_MATERIAL as DescricaoMaterial,");
            sql.AppendLine("       NR_QUANTIDADE_APONTADA as NumeroQuantidadeApontada,");
            sql.AppendLine("       CD_ALMOXARIFADO as CodigoAlmoxarifado,");
            sql.AppendLine("       CD_LOTE as CodigoLote");
            sql.AppendLine("FROM TBL_ORDEM_PRODUCAO_CONSUMO");
            sql.AppendLine($"WHERE CD_ENTRADA = {codigoLancamento}");
            // Ordering by CD_ITEM returns the consumption rows of the production order in item
            // order.
            sql.AppendLine("ORDER BY CD_ITEM");

            return this.bcd.BuscarTodosPorQuery<MaterialConsumo>(sql.ToString()).ToList();
        }

        public MaterialEstoqueAlmoxarifado ObterNumeroEstoqueMaterial(int codigoMaterial, int codigoAlmoxarifado)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT ");
            query.AppendLine("       KardexAlmoxarifado.CD_ALMOXARIFADO AS CodigoAlmoxarifado,");
            query.AppendLine("       KardexAlmoxarifado.CD_MATERIAL     AS CodigoMaterial,");
            // Stock is the sum of entries minus exits over all kardex rows of the material in that
            // storeroom. Rows of 12 in and 5 out give 7. Grouping also by description keeps one
            // row per material and storeroom.
            query.AppendLine("       SUM(KardexAlmoxarifado.NR_ENTRADA - KardexAlmoxarifado.NR_SAIDA) AS NumeroEstoque,");
            query.AppendLine("       MAX(KardexAlmoxarifado.DT_ULTIMA_COMPRA) AS DataUltimaCompra,");
            query.AppendLine("       MAX(KardexAlmoxarifado.VL_ULTIMA_COMPRA) AS ValorUltimaCompra,");
            query.AppendLine("       MAX(KardexAlmoxarifado.VL_CUSTO_MEDIO)   AS ValorCustoMedio,");
            query.AppendLine("       Material.DS_MATERIAL       AS DescricaoMaterial");
            query.AppendLine("FROM TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO KardexAlmoxarifado");
            query.AppendLine("JOIN TBL_MATERIAIS Material ");
            query.AppendLine("     ON Material.CD_MATERIAL = KardexAlmoxarifado.CD_MATERIAL");
            query.AppendLine($"WHERE KardexAlmoxarifado.CD_MATERIAL = {codigoMaterial}");
            query.AppendLine($"  AND KardexAlmoxarifado.CD_ALMOXARIFADO = {codigoAlmoxarifado}");
            query.AppendLine("GROUP BY ");
            query.AppendLine("       KardexAlmoxarifado.CD_ALMOXARIFADO,");
            query.AppendLine("       KardexAlmoxarifado.CD_MATERIAL,");
            // The trailing semicolon ends the statement; filters are fixed to one material and one
            // storeroom, so at most one group is returned.
            query.AppendLine("       Material.DS_MATERIAL;");

            return this.bcd.BuscarPorQuery<MaterialEstoqueAlmoxarifado>(query.ToString());
        }

        public decimal ObterNumeroEstoqueLote(int codigoMaterial, int codigoLote, int codigoEmpresa, int codigoFilial)
        {
            StringBuilder sql = new StringBuilder();
            // Reads the lot balance straight from the SEL_CONSULTA_ESTOQUE_KARDEX_LOTES view,
            // filtered by material, lot, company and branch.
            sql.AppendLine("SELECT NR_ESTOQUE as NumeroEstoque");
            sql.AppendLine("FROM SEL_CONSULTA_ESTOQUE_KARDEX_LOTES");
            sql.AppendLine($"WHERE CD_MATERIAL = {codigoMaterial}");
            sql.AppendLine($"AND CD_LOTE = {codigoLote}");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial}");

            return this.bcd.BuscarPorQuery<decimal>(sql.ToString());
        }

        public List<OrcamentoItem> ObterListaMaterialOrcamento(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT CD_ORCAMENTO as CodigoOrcamento,");
            sql.AppendLine("    CD_MATERIAL as CodigoMaterial,");
            sql.AppendLine("    DS_MATERIAL as DescricaoMaterial,");
            sql.AppendLine("    NR_QUANTIDADE as NumeroQuantidade,");
            sql.AppendLine("    CD_LOTE as CodigoLote,");
            sql.AppendLine("    CD_ALMOXARIFADO as CodigoAlmoxarifado,");
            sql.AppendLine("    CD_USUARIO as CodigoUsuarioCadastrou,");
            sql.AppendLine("    CD_USUARIOAT as CodigoUsuarioAtualizo,");
            sql.AppendLine("    DT_CADASTRO as DataCadastro,");
            sql.AppendLine("    DT_ATUALIZACAO as DataAtualizacao");
            sql.AppendLine("FROM TBL_ORCAMENTOS_ITENS");
            sql.AppendLine($"WHERE CD_ORCAMENTO = {codigoLancamento}");

            // Returns every item of the quote whose CD_ORCAMENTO is codigoLancamento, mapped to
            // OrcamentoItem.
            return this.bcd.BuscarTodosPorQuery<OrcamentoItem>(sql.ToString()).ToList();
        }

        public Material ObterItemImportado(int codigoUsuario, int codigoItem)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            // Maps one row of the NF-e import temp table onto Material. Several columns feed two
            // properties: CD_ID goes to Codigo and CodigoIdentificacao, CD_MATERIAL_VINCULADO to
            // CodigoMaterial and CodigoMaterialVinculado, and DS_MATERIAL and DS_OBS_PRODUTO to
            // both their plain and NF variants.
            sqlBuilder.AppendLine("SELECT CD_ID AS Codigo,");
            sqlBuilder.AppendLine("       CD_ID AS CodigoIdentificacao,");
            sqlBuilder.AppendLine("       CD_USUARIO AS CodigoUsuario,");
            sqlBuilder.AppendLine("       NR_CHAVE_NFE AS NumeroChaveNfe,");
            sqlBuilder.AppendLine("       CD_MATERIAL_VINCULADO AS CodigoMaterial,");
            sqlBuilder.AppendLine("       DS_MATERIAL AS Descricao,");
            sqlBuilder.AppendLine("       DS_MATERIAL AS DescricaoNf,");
            sqlBuilder.AppendLine("       DS_UNIDADE AS DescricaoUnidade,");
            sqlBuilder.AppendLine("       NR_QUANTIDADE AS QuantidadeUnitaria,");
            sqlBuilder.AppendLine("       VL_UNITARIO AS ValorVenda,");
            sqlBuilder.AppendLine("       VL_TOTAL AS ValorTotal,");
            sqlBuilder.AppendLine("       AL_ICMS AS AlicotaIcms,");
            sqlBuilder.AppendLine("       AL_IPI AS AliquotaIpi,");
            sqlBuilder.AppendLine("       PR_REDUCAO AS PercentualReducao,");
            sqlBuilder.AppendLine("       AL_ICMS_SUBST AS AlicotaIcmsSubst,");
            sqlBuilder.AppendLine("       CD_NCM AS CodigoNcm,");
            sqlBuilder.AppendLine("       DS_OBS_PRODUTO AS Observacao,");
            sqlBuilder.AppendLine("       DS_OBS_PRODUTO AS ObservacaoNf,");
            sqlBuilder.AppendLine("       NR_MARGEM_SITUACAO_TRIBUTARIA AS MargemSituacaoTributaria,");
            sqlBuilder.AppendLine("       PR_REDUCAO_ST AS PercentualReducaoSt,");
            sqlBuilder.AppendLine("       VL_ADUANEIRO AS ValorAduaneiro,");
            sqlBuilder.AppendLine("       VL_BASE_II AS ValorBaseII,");
            sqlBuilder.AppendLine("       VL_II AS ValorII,");
            sqlBuilder.AppendLine("       VL_IOF AS ValorIof,");
            sqlBuilder.AppendLine("       CD_MATERIAL_VINCULADO AS CodigoMaterialVinculado,");
            sqlBuilder.AppendLine("       DS_MATERIAL_VINCULADO AS DescricaoMaterialVinculado,");
            sqlBuilder.AppendLine("       CD_CME AS CodigoCmeDuf,");
            sqlBuilder.AppendLine("       DS_CME AS DescricaoCme,");
            sqlBuilder.AppendLine("       CD_ORIGEM AS CodigoOrigem,");
            sqlBuilder.AppendLine("       VL_DESCONTO AS ValorDesconto,");
            sqlBuilder.AppendLine("       PR_DESCONTO AS PercentualDesconto,");
            sqlBuilder.AppendLine("       CD_ITEM AS CodigoItem,");
            sqlBuilder.AppendLine("       CD_CODBARRA_XML AS CodigoCodigoBarra,");
            sqlBuilder.AppendLine("       CD_FORNECEDOR AS CodigoFornecedor,");
            sqlBuilder.AppendLine("       VL_ICMS AS ValorIcms,");
            sqlBuilder.AppendLine("       VL_ICMS_SUBST AS ValorIcmsSubst,");
            sqlBuilder.AppendLine("       VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubst,");
            sqlBuilder.AppendLine("       VL_BASE_ICMS AS ValorBaseIcms,");
            sqlBuilder.AppendLine("       CD_UNIDADE_CONVERSAO AS CodigoUnidadeCoversao,");
            sqlBuilder.AppendLine("       DS_UNIDADE_CONVERSAO AS DescricaoUnidadeConversao,");
            sqlBuilder.AppendLine("       DS_CFOP AS DescricaoCfop,");
            sqlBuilder.AppendLine("       DS_SITTRIBUTARIA AS DescricaoSitTributaria,");
            sqlBuilder.AppendLine("       CD_LOTE AS CodigoLote,");
            sqlBuilder.AppendLine("       CD_ALMOXARIFADO AS CodigoAlmoxarifado,");
            sqlBuilder.AppendLine("       VL_BASE_IPI AS ValorBaseIpi,");
            sqlBuilder.AppendLine("       VL_IPI AS ValorIpi,");
            sqlBuilder.AppendLine("       VL_OUTROS_CREDITOS AS ValorOutrosCreditos,");
            sqlBuilder.AppendLine("       NR_FCI_IMPORTACAO AS NumeroFciImportacao,");
            sqlBuilder.AppendLine("       NR_FCI_INTERNO AS NumeroFciInterno,");
            sqlBuilder.AppendLine("       AL_PIS AS AlicotaPis,");
            sqlBuilder.AppendLine("       VL_PIS AS ValorPis,");
            sqlBuilder.AppendLine("       AL_COFINS AS AlicotaCofins,");
            sqlBuilder.AppendLine("       VL_COFINS AS ValorCofins,");
            sqlBuilder.AppendLine("       VL_BASE_PIS AS ValorBasePis,");
            sqlBuilder.AppendLine("       VL_BASE_COFINS AS ValorBaseCofins,");
            sqlBuilder.AppendLine("       VL_FCP_ST AS ValorFcpSt,");
            sqlBuilder.AppendLine("       PR_FCP_ST AS PercentualFcpSt,");
            sqlBuilder.AppendLine("       VL_FCP_ICMS AS ValorFcpIcms,");
            sqlBuilder.AppendLine("       PR_FCP AS PercentualFcp,");
            sqlBuilder.AppendLine("       VL_BASE_ICMS_SUBST_RETIDO AS ValorBaseIcmsSubstRetido,");
            sqlBuilder.AppendLine("       VL_ICMS_SUBST_RETIDO AS ValorIcmsSubsRetido,");
            sqlBuilder.AppendLine("       PR_ST AS PercentualSt,");
            sqlBuilder.AppendLine("       Al_FCP_ST_RET AS AlicotaFcpStRet,");
            sqlBuilder.AppendLine("       VL_FCP_ST_RET AS ValorFcpStRet,");
            sqlBuilder.AppendLine("       VL_ICMS_SUBSTITUTO AS ValorIcmsSubstituto");
            sqlBuilder.AppendLine("FROM TMP_NFE_IMPORTAR_ITENS");
            // Filtering by CD_USUARIO as well as CD_ID confines the read to the temp rows loaded
            // for that user.
            sqlBuilder.AppendLine($"WHERE CD_USUARIO = {codigoUsuario}");
            sqlBuilder.AppendLine($"AND  CD_ID = {codigoItem}");

            return bcd.BuscarPorQuery<Material>(sqlBuilder.ToString());
        }

        public IEnumerable<Dominio.Entidades.ImportacaoNfseNotaEntrada.NfseImportacaoItem> ObterItensTabelaTemporaria(int codigoUsuario)
        {
            var sqlBuilder = new StringBuilder();

            // Reads the same temp table as ObterItemImportado but maps every row of the user onto
            // the NFS-e import item type, with only seven columns.
            sqlBuilder.AppendLine("SELECT CD_ITEM AS Item,");
            sqlBuilder.AppendLine("       CD_ID AS Codigo,");
            sqlBuilder.AppendLine("       CD_MATERIAL_VINCULADO AS CodigoServicoSistema,");
            sqlBuilder.AppendLine("       DS_MATERIAL AS Observacao,");
            sqlBuilder.AppendLine("       VL_UNITARIO AS ValorUnitario,");
            sqlBuilder.AppendLine("       CD_FORNECEDOR AS CodigoFornecedor,");
            sqlBuilder.AppendLine("       CD_CME AS CodigoCme");
            sqlBuilder.AppendLine("FROM TMP_NFE_IMPORTAR_ITENS");
            sqlBuilder.AppendLine($"WHERE CD_USUARIO = {codigoUsuario}");

            return bcd.BuscarTodosPorQuery<Dominio.Entidades.ImportacaoNfseNotaEntrada.NfseImportacaoItem>(sqlBuilder.ToString());
        }

        public List<MaterialConsumoItens> ObterMaterialItensVenda(int codigoNota)
        {
            var sql = new StringBuilder();

            // The first half lists the aggregate materials linked to each item of the emitted
            // invoice.
            sql.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM AS CodigoItem,");
            sql.AppendLine("    TBL_MATERIAIS.DS_MATERIAL AS DescricaoMaterial,");
            // Quantity and total are constant zero values typed NUMERIC(18,2), so both halves
            // return the same column types for the caller to fill in.
            sql.AppendLine("    CONVERT(NUMERIC(18,2), 0.00) AS NumeroQuantidadeApontada,");
            sql.AppendLine("    TBL_MATERIAIS.VL_VENDA AS ValorUnitario,");
            sql.AppendLine("    CONVERT(NUMERIC(18,2), 0.00) AS ValorTotal");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGREGADOS ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS_AGREGADOS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS_AGREGADOS.CD_MATERIAL_AGREGADO = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine($"WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = {codigoNota}");
            sql.AppendLine("GROUP BY TBL_MATERIAIS.CD_MATERIAL,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM,");
            sql.AppendLine("    TBL_MATERIAIS.VL_VENDA,");
            sql.AppendLine("    TBL_MATERIAIS.DS_MATERIAL");
            // The second half lists the technical-sheet components of those aggregates. UNION,
            // unlike UNION ALL, removes duplicate rows, so a material reached both ways for the
            // same item appears once.
            sql.AppendLine("UNION");
            sql.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM AS CodigoItem,");
            sql.AppendLine("    TBL_MATERIAIS.DS_MATERIAL AS DescricaoMaterial,");
            sql.AppendLine("    CONVERT(NUMERIC(18,2), 0.00) AS NumeroQuantidadeApontada,");
            sql.AppendLine("    TBL_MATERIAIS.VL_VENDA AS ValorUnitario,");
            sql.AppendLine("    CONVERT(NUMERIC(18,2), 0.00) AS ValorTotal");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGREGADOS ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS_AGREGADOS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_FICHA_TECNICA ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS_AGREGADOS.CD_MATERIAL_AGREGADO");
            sql.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            sql.AppendLine($"WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = {codigoNota}");
            sql.AppendLine("GROUP BY TBL_MATERIAIS.CD_MATERIAL,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM,");
            sql.AppendLine("    TBL_MATERIAIS.VL_VENDA,");
            sql.AppendLine("    TBL_MATERIAIS.DS_MATERIAL");

            return bcd.BuscarTodosPorQuery<MaterialConsumoItens>(sql.ToString()).ToList();
        }

        public string ObterObservacaoGradeTributaria(int codigoPedido)
        {
            var sql = new StringBuilder();
            // FOR XML PATH('') concatenates the DS_OBSERVACOES of every matching grid row into one
            // string with no separator, so "A" and "B" become "AB". COALESCE turns the NULL from
            // no match into an empty string.
            sql.AppendLine("SELECT COALESCE((SELECT GRADE_ITENS.DS_OBSERVACOES");
            sql.AppendLine("                 FROM TBL_PEDIDOS_ITENS ITENS");
            sql.AppendLine("                 JOIN TBL_PEDIDOS PEDIDO ON PEDIDO.CD_PEDIDO = ITENS.CD_PEDIDO");
            sql.AppendLine("                 JOIN TBL_ENTIDADES CLIENTE ON CLIENTE.CD_ENTIDADE = PEDIDO.CD_CLIENTE");
            sql.AppendLine("                 JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = CLIENTE.CD_CIDADE");
            sql.AppendLine("                 JOIN TBL_MATERIAIS MATERIAIS ON MATERIAIS.CD_MATERIAL = ITENS.CD_MATERIAL");
            // A grid row matches when it belongs to the item's material grid, the state of the
            // client's city and the client's classification.
            sql.AppendLine("                 JOIN TBL_GRADE_TRIBUTARIA_ITENS GRADE_ITENS ON GRADE_ITENS.CD_GRADE = MATERIAIS.CD_GRADE_TRIBUTARIA");
            sql.AppendLine("                 AND GRADE_ITENS.CD_ESTADO = CIDADE.CD_ESTADO");
            sql.AppendLine("                 AND GRADE_ITENS.CD_CLASSIFICACAO = CLIENTE.CD_CLASSIFICACAO");
            // Only grid rows with no document type are used.
            sql.AppendLine("                 AND GRADE_ITENS.CD_TIPODOCUMENTO IS NULL");
            sql.AppendLine($"                 WHERE ITENS.CD_PEDIDO = {codigoPedido}");
            sql.AppendLine("                   FOR XML PATH(''), TYPE).value('.[1]', 'VARCHAR(MAX)'), '') AS Observacoes");

            return bcd.BuscarPorQuery<string>(sql.ToString());
        }

        public void GerarBuscarArmamentoSeries(string filtro, int? codigoAlmoxarifado, int codigoUsuario, int codigoOperacao)
        {
            var sql = new StringBuilder();
            // The caller's filter names the temp-table column DS_NR_SERIE, while the source table
            // calls it NR_SERIE, so the name is rewritten before use.
            filtro = filtro.Replace("DS_NR_SERIE", "NR_SERIE");
            // The storeroom condition is added only for a positive code; null and 0 add nothing.
            filtro = filtro + (codigoAlmoxarifado != null && codigoAlmoxarifado > 0 ? $" AND CD_ALMOXARIFADO = {codigoAlmoxarifado}" : "");

            sql.AppendLine("INSERT INTO TMP_MATERIAIS_ESTOQUE_NUMEROS_SERIE");
            sql.AppendLine("	    (CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_USUARIO,     DS_ORIGEM, CD_MATERIAL, DS_NR_SERIE, DS_OBS)");

            if (codigoOperacao == 1)
            {
                // codigoUsuario is written as a constant column so every inserted row is tagged
                // with the requesting user.
                sql.AppendLine($"SELECT CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, {codigoUsuario}, DS_ORIGEM, CD_MATERIAL, NR_SERIE,    DS_OBSERVACAO");
                sql.AppendLine($"FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE");
                sql.AppendLine($"WHERE " + filtro);
                // The same filter is used both outside and inside the subquery, so the balance per
                // serial is summed over the same filtered rows. Only serials where entries exceed
                // exits are copied into the temp table.
                sql.AppendLine($"AND NR_SERIE IN (SELECT NR_SERIE FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE WHERE " + filtro + " GROUP BY NR_SERIE HAVING SUM(NR_ENTRADA - NR_SAIDA) > 0)");
            }
            else
            {
                sql.AppendLine($"SELECT CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, {codigoUsuario}, DS_ORIGEM, CD_MATERIAL, NR_SERIE,    DS_OBSERVACAO");
                sql.AppendLine($"FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE");
                sql.AppendLine($"WHERE " + filtro);
                sql.AppendLine($"AND NR_SERIE IN (SELECT NR_SERIE FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE WHERE " + filtro + " GROUP BY NR_SERIE HAVING SUM(NR_ENTRADA - NR_SAIDA) > 0)");
            }

            bcd.ExecutarComando(sql.ToString());
        }

        public void InserirMaterialNumeroSerie(string lancamento, string origem, string viewBusca, string filtro, int codigoUsuario)
        {
            var sql = new StringBuilder();

            sql.AppendLine("INSERT INTO TMP_MATERIAIS_ESTOQUE_NUMEROS_SERIE (CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL,       CD_USUARIO,  DS_ORIGEM, CD_MATERIAL, DS_NR_SERIE, DS_OBS)");
            // lancamento, viewBusca and filtro go into the text unchanged, so lancamento must
            // already be valid SQL for CD_LANCAMENTO. origem is the only string whose quotes are
            // doubled.
            sql.AppendLine($"                                        SELECT   {lancamento}, CD_EMPRESA, CD_FILIAL, {codigoUsuario}, '{origem?.Replace("'", "''")}', CD_MATERIAL, DS_NR_SERIE, DS_OBS ");
            // The source named by viewBusca must expose CD_EMPRESA, CD_FILIAL, CD_MATERIAL,
            // DS_NR_SERIE and DS_OBS, because the select reads those columns by name.
            sql.AppendLine("FROM " + viewBusca + " WHERE " + filtro);

            bcd.ExecutarComando(sql.ToString());
        }

        public void InserirArmamentoNumeroSerie(int codigoEmpresa, int codigoFilial, int codigoUsuario, string filtro)
        {
            var sql = new StringBuilder();

            sql.AppendLine("INSERT INTO TMP_MATERIAIS_ESTOQUE_NUMEROS_SERIE (CD_LANCAMENTO,      CD_EMPRESA,      CD_FILIAL,      CD_USUARIO,  DS_ORIGEM, CD_MATERIAL, DS_NR_SERIE,                      DS_OBS, X_SAIU)");
            // Rows are copied with launch 0, origin 'MANSC' and X_SAIU 0. COALESCE stores an empty
            // observation instead of NULL, and company, branch and user come from the arguments,
            // not from the source rows.
            sql.AppendLine($"                                         SELECT              0, {codigoEmpresa}, {codigoFilial}, {codigoUsuario},    'MANSC', CD_MATERIAL,    NR_SERIE, COALESCE(DS_OBSERVACOES, ''),     0");
            sql.AppendLine("FROM TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS");
            // The INNER JOIN keeps only registered serials whose material also exists in
            // TBL_ARMAMENTO.
            sql.AppendLine("JOIN TBL_ARMAMENTO ON TBL_ARMAMENTO.CD_PRODUTO = TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS.CD_MATERIAL");
            sql.AppendLine("WHERE " + filtro);

            bcd.ExecutarComando(sql.ToString());
        }

        public decimal BuscarCustoMedioMaterial(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TOP 1 VL_CUSTO_MEDIO");
            sql.AppendLine("FROM TBL_MATERIAIS_KARDEX_CUSTO ");
            sql.AppendLine($"WHERE CD_MATERIAL = {codigoMaterial}");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial}");
            // Sorting by DT_LANCAMENTO DESC with TOP 1 returns the average cost recorded on the
            // most recent kardex entry for the material in the company and branch.
            sql.AppendLine("ORDER BY DT_LANCAMENTO DESC");

            return this.bcd.BuscarPorQuery<decimal>(sql.ToString());
        }

        public void AlterarCustoMedioItemLancamento(int codigoLancamento, int codigoMaterial, decimal valorCustoMedio)
        {
            // Only the comma is replaced, so under a culture with a comma as the decimal separator
            // 12,75 is written as 12.75. Every item row of the launch with that material gets the
            // value.
            var query = $"UPDATE TBL_NOTAS_FATURAMENTO_ITENS SET VL_CUSTO_MEDIO = {valorCustoMedio.ToString().Replace(",", ".")} WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_MATERIAL = {codigoMaterial}";

            this.bcd.ExecutarComando(query);
        }

        public int ObterCodigoProximoIndiceItemServicoFornecedor(int codigoServico)
        {
            StringBuilder query = new StringBuilder();
            // COUNT returns the number of supplier rows already tied to the service, so 3 existing
            // rows return 3.
            query.AppendLine("SELECT COALESCE(COUNT(CD_ID),0) AS TOTAL");
            query.AppendLine("FROM TBL_SERVICO_FORNECEDOR");
            query.AppendLine($"WHERE CD_SERVICO = {codigoServico}");

            return this.bcd.BuscarPorQuery<int>(query.ToString());
        }

        public string ObterCodigoServicoSistema(string codigoMaterial)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT CD_MATERIAL_VINCULADO");
            query.AppendLine("FROM TMP_NFE_IMPORTAR_ITENS");
            // Looks up by CD_MATERIAL as a quoted string with doubled quotes, returning the
            // CD_MATERIAL_VINCULADO stored for it in the import temp table.
            query.AppendLine("WHERE CD_MATERIAL = '" + codigoMaterial?.Replace("'", "''") + "'");

            return this.bcd.BuscarPorQuery<string>(query.ToString());
        }

        public Material ObterMaterialVinculadoFornecedor(int codigoMaterial, int codigoForncedor)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT ");
            query.AppendLine("       TBL_MATERIAIS.CD_MATERIAL As CodigoMaterial,");
            query.AppendLine("       TBL_MATERIAIS.DS_MATERIAL As Descricao,");
            query.AppendLine("       TBL_MATERIAIS.X_SERVICO As Servico");
            query.AppendLine("FROM TBL_SERVICO_FORNECEDOR");
            query.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_SERVICO_FORNECEDOR.CD_FORNECEDOR");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_SERVICO_FORNECEDOR.CD_SERVICO");
            // codigoMaterial is compared with CD_SERVICO_FORNECEDOR, the supplier's own code. The
            // returned material is the system material in CD_SERVICO, and the INNER JOIN on
            // entities requires the supplier to exist.
            query.AppendLine($"WHERE TBL_SERVICO_FORNECEDOR.CD_SERVICO_FORNECEDOR = {codigoMaterial}");
            query.AppendLine($"  AND TBL_SERVICO_FORNECEDOR.CD_FORNECEDOR = {codigoForncedor}");

            return this.bcd.BuscarPorQuery<Material>(query.ToString());
        }

        public List<DadosMaterialFichaTecnica> ObterListaViewMaterialPorGerarItemNfe(long codigoMaterial, bool? geraItemNfe = null)
        {
            // With geraItemNfe null, only the material filter is applied. With true, "AND
            // X_GERAR_ITEM_NFE = 1" is added, and with false, "= 0" is added.
            return this.bcd.BuscarTodosPorQueryGerador<DadosMaterialFichaTecnica>(
                $"CD_MATERIAL = {codigoMaterial} {(geraItemNfe.HasValue ? $"AND X_GERAR_ITEM_NFE = {(geraItemNfe.HasValue && geraItemNfe.HasValue && geraItemNfe.Value ? 1 : 0)}" : "")}"
            ).ToList();
        }

        public void SalvarCotaViajante(IntegracaoLojaFranca.Entidades.CotaViajante cotaviajante, string cpf, int codigoUsuario)
        {            
            // Converts the integration object into the entity and inserts it through
            // InserirGerador; nothing is read back.
            var cota = ObterCota(cotaviajante, cpf, codigoUsuario);
            bcd.InserirGerador<Entities.Entidades.CotaViajante>(cota);
        }

        private Entities.Entidades.CotaViajante ObterCota(IntegracaoLojaFranca.Entidades.CotaViajante cotaviajante, string cpf, int codigoUsuario)
        {
            // Quantidade comes from the first product only, so Produtos must hold at least one
            // entry. Audit users are both set to codigoUsuario, and the three dates come from
            // separate DateTime.Now reads.
            var cota = new Entities.Entidades.CotaViajante()
            {
                NumeroCpf = cpf,
                DataConsulta = DateTime.Now,
                DataUltimaVenda = cotaviajante.DataUltimaVenda,
                ValorSaldo = cotaviajante.SaldoCota,
                Quantidade = cotaviajante.Produtos.FirstOrDefault().Quantidade,
                CodigoUsuario = codigoUsuario,
                CodigoUsuarioAtualizacao = codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now
            };
            return cota;
        }

        public Entities.Entidades.CotaViajante ObterCotaViajanteNota(string codigoLancamento)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT VL_SALDO_COTA AS ValorSaldo, NR_QUANTIDADE AS Quantidade");
            query.AppendLine("FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE");
            query.AppendLine("LEFT JOIN TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS ON TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS.CD_COTA = TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_COTA");
            // codigoLancamento arrives as text and is parsed by FormatarCodigo, so a non-integer
            // value throws before the query runs.
            query.AppendLine("WHERE CD_LANCAMENTO = " + FormatarCodigo(codigoLancamento));
            // Only the product row whose CD_PRODUTO is 1 is considered, so a quota without such a
            // row returns nothing.
            query.AppendLine("AND CD_PRODUTO = 1");

            return bcd.BuscarPorQuery<Entities.Entidades.CotaViajante>(query.ToString());
        }

        public Entities.Entidades.FaturamentoCotaViajante ObterCotaViajanteEntidade(int codigoEntidade)
        {
            var query = new StringBuilder();
            // TOP 1 ordered by DT_CADASTRO DESC returns the entity's newest quota. The LEFT JOIN
            // keeps a quota with no products, in which case Quantidade is NULL.
            query.AppendLine("SELECT TOP (1) TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_COTA Codigo, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_LANCAMENTO CodigoLancamento, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_ENTIDADE CodigoEntidade, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DT_ULTIMA_VENDA DataUltimaVenda, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.VL_SALDO_COTA ValorSaldo, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DS_NOME_VIAJANTE NomeViajante, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DT_CADASTRO DataCadastro, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DT_ATUALIZACAO DataAtualizacao, TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS.NR_QUANTIDADE AS Quantidade ");
            query.AppendLine("FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE");
            query.AppendLine("LEFT JOIN TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS ON TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS.CD_COTA = TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_COTA");
            query.AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}");
            query.AppendLine(" ORDER BY TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DT_CADASTRO DESC");

            return bcd.BuscarPorQuery<Entities.Entidades.FaturamentoCotaViajante>(query.ToString());
        }

        public void ExcluirCotaViajanteNota(string codigoLancamento)
        {
            // The lookup doubles as an existence check, so a launch whose quota has no product row
            // 1 is left untouched.
            if (this.ObterCotaViajanteNota(codigoLancamento) != null)
            {
                string codigo = FormatarCodigo(codigoLancamento);
                var query = new StringBuilder();
                query.AppendLine("IF EXISTS (SELECT 1 FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE WHERE CD_LANCAMENTO = " + codigo + ")");
                query.AppendLine("BEGIN");
                // Products are deleted first because their subquery finds CD_COTA through the
                // quota row. If the quota were deleted first, that subquery would find nothing and
                // the product rows would remain.
                query.AppendLine("    DELETE FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS");
                query.AppendLine("    WHERE CD_COTA IN (SELECT CD_COTA FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE WHERE CD_LANCAMENTO = " + codigo + ");");
                query.AppendLine("END");

                bcd.Query(query.ToString());

                query = new StringBuilder();
                query.AppendLine("IF EXISTS (SELECT 1 FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE WHERE CD_LANCAMENTO = " + codigo + ")");
                query.AppendLine("BEGIN");
                // The quota row itself is deleted only after its products are gone.
                query.AppendLine("    DELETE FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE WHERE CD_LANCAMENTO = " + codigo + ";");
                query.AppendLine("END");

                bcd.Query(query.ToString());
            }
        }

        public Entities.Entidades.CotaViajante ObterCotaViajanteRapida(string cpf)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TOP 1 VL_SALDO_COTA AS ValorSaldo, NR_QUANTIDADE AS Quantidade");
            query.AppendLine("FROM TBL_COTA_VIAJANTE ");
            // The CPF has its quotes doubled, and ORDER BY CD_ID DESC with TOP 1 returns the most
            // recently inserted quota for it.
            query.AppendLine("WHERE NR_CPF = '" + cpf?.Replace("'", "''") + "'");
            query.AppendLine("ORDER BY TBL_COTA_VIAJANTE.CD_ID DESC");

            return bcd.BuscarPorQuery<Entities.Entidades.CotaViajante>(query.ToString());
        }

        public void ExcluirArmamentoVinculado(string codigoLancamento)
        {
            var query = new StringBuilder();
            query.AppendLine("DELETE ARMAMENTO");
            query.AppendLine("FROM TBL_REGISTRO_ARMAMENTO ARMAMENTO");
            // Deletes the armament records whose material and serial number both match a serial
            // number registered on the launch's faturamento items.
            query.AppendLine("JOIN TBL_NOTAS_FATURAMENTO_ITENS_NUMEROS_SERIE NUMEROS_SERIE ON NUMEROS_SERIE.CD_MATERIAL = ARMAMENTO.CD_MATERIAL");
            query.AppendLine("AND NUMEROS_SERIE.DS_NR_SERIE = ARMAMENTO.NR_SERIE");
            query.AppendLine("WHERE NUMEROS_SERIE.CD_LANCAMENTO = " + FormatarCodigo(codigoLancamento));

            bcd.Query(query.ToString());
        }

        public DadosMaterialLucroEstimado ObterDadosMaterialLucroEstimado(int codigoMaterial)
        {
            // Reads the estimated-profit data by material code through the generated select.
            return this.bcd.BuscarPorQueryGerador<DadosMaterialLucroEstimado>($"CD_MATERIAL = {codigoMaterial}");
        }

        public void AlterarStatusMaterial(int codigoMaterial, bool status)
        {
            // The bool is written as 1 or 0 in X_ATIVO; the material is not deleted.
            this.bcd.ExecutarComando($"UPDATE TBL_MATERIAIS SET X_ATIVO = {(status ? 1 : 0)} WHERE CD_MATERIAL = {codigoMaterial}");
        }

        public decimal BuscarQuantidadeDisponivelLote(int codigoEmpresa, int codigoFilial, int codigoMaterial, int codigoLote)
        {
            // Runs the SQL from RetornaSqlQuantidadeDisponivelLote and reads the balance as a
            // decimal.
            string query = RetornaSqlQuantidadeDisponivelLote(codigoEmpresa, codigoFilial, codigoMaterial, codigoLote);

            return this.bcd.BuscarPorQuery<decimal>(query);
        }

        private string RetornaSqlQuantidadeDisponivelLote(int codigoEmpresa, int codigoFilial, int codigoMaterial, int codigoLote)
        {
            // Entries minus exits for one lot; 10 in and 4 out gives 6. HAVING drops a zero or
            // negative balance, so 5 in and 5 out returns no row instead of 0.
            return new StringBuilder()
           .AppendLine("SELECT ")
           .AppendLine("	SUM(NR_ENTRADA) - SUM(NR_SAIDA) AS NR_ESTOQUE	")
           .AppendLine("FROM ")
           .AppendLine("	SEL_MATERIAIS_KARDEX_ESTOQUE_LOTES")
           .AppendLine("WHERE	")
           .AppendLine($"    (CD_EMPRESA = {codigoEmpresa})")
           .AppendLine($"    AND (CD_FILIAL = {codigoFilial})")
           .AppendLine($"    AND (CD_MATERIAL = {codigoMaterial})")
           .AppendLine($"	   AND (CD_LOTE = {codigoLote})")
           .AppendLine("HAVING")
           .AppendLine("	(SUM(NR_ENTRADA) - SUM(NR_SAIDA)) > 0")
           .ToString();    
        }

        private string RetornaSqlValorUnitarioTabelaPrecoFilial(int codigoEmpresa, int codigoFilial, int codigoMaterial)
        {
            // The price comes from the price table linked to the branch in TBL_EMPRESAS_FILIAIS.
            // Only active tables of the given company are used, and only items priced above zero,
            // so a 0 price is treated like no price.
            return new StringBuilder()
           .AppendLine("SELECT ")
           .AppendLine("	TBL_TABELA_PRECOS_ITENS.VL_UNITARIO")
           .AppendLine("FROM ")
           .AppendLine("	TBL_TABELA_PRECOS_ITENS")
           .AppendLine("	INNER JOIN DBO.TBL_TABELA_PRECOS ON DBO.TBL_TABELA_PRECOS.CD_TABELA_PRECO = DBO.TBL_TABELA_PRECOS_ITENS.CD_TABELA_PRECO")
           .AppendLine("	INNER JOIN DBO.TBL_EMPRESAS_FILIAIS WITH (NOLOCK) ON DBO.TBL_TABELA_PRECOS.CD_TABELA_PRECO = DBO.TBL_EMPRESAS_FILIAIS.CD_TABELA_PRECO")
           .AppendLine("WHERE ")
           .AppendLine("	(NOT (DBO.TBL_EMPRESAS_FILIAIS.CD_TABELA_PRECO IS NULL)")
           .AppendLine("    AND TBL_TABELA_PRECOS.X_ATIVO = 1)")
           .AppendLine($"	AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial}")
           .AppendLine($"	AND TBL_TABELA_PRECOS.CD_EMPRESA = {codigoEmpresa}")
           .AppendLine($"	AND TBL_TABELA_PRECOS_ITENS.CD_MATERIAL = {codigoMaterial}")
           .AppendLine("	AND VL_UNITARIO > 0")
           .ToString();

        }

        public List<DadosMaterialEstoqueLote> ObterEstoqueLotes(string filtro)
        {
            return this.bcd.BuscarTodosPorQuery<DadosMaterialEstoqueLote>(RetornaSqlEstoqueLotes(filtro))
                           .ToList();
        }

        private string RetornaSqlEstoqueLotes(string filtro)
        {
            // DISTINCT collapses the many kardex rows of a lot into one line per lot and its
            // joined values.
            return new StringBuilder()
           .AppendLine("SELECT DISTINCT")
           .AppendLine("	TBL_LOTES.CD_LOTE AS CodigoLote,TBL_LOTES.DS_LOTE AS DescricaoLote,TBL_LOTES.DT_FABRICACAO AS DataFabricacao,TBL_LOTES.DT_VENCIMENTO AS DataVencimento,TBL_MATERIAIS.VL_MINIMO_VENDA AS ValorMinimoVenda,")
           .AppendLine("	TBL_LOTES.NR_LOTE_ORIGINAL AS NumeroLoteOriginal,TBL_ENTIDADES.DS_ENTIDADE AS Fornecedor,TBL_MATERIAIS.VL_VENDA AS ValorVenda,dbo.TBL_MATERIAIS_ESTOQUE_LOTES.NR_ESTOQUE AS QuantidadeDisponivel,")
           .AppendLine("	ISNULL(dbo.SEL_CONSULTA_ESTOQUE_REQUISICAO_LOTES.NR_QUANTIDADE_REQUISICAO, 0) AS QuantidadeRequisicao,")
           .AppendLine("	ISNULL(dbo.SEL_CONSULTA_ESTOQUE_PEDIDOS_LOTES.NR_QUANTIDADE_PEDIDOS, 0) AS QuantidadePedidos,")
           .AppendLine("	ISNULL(dbo.SEL_CONSULTA_ESTOQUE_ORCAMENTOS_LOTES.NR_QUANTIDADE_ORCAMENTO, 0) AS QuantidadeOrcamentos,")
           .AppendLine("	ISNULL(dbo.TBL_MATERIAIS_ESTOQUE_LOTES.NR_ESTOQUE, 0) ")
           .AppendLine("    - ISNULL(dbo.SEL_CONSULTA_ESTOQUE_REQUISICAO_LOTES.NR_QUANTIDADE_REQUISICAO, 0) ")
           .AppendLine("    - ISNULL(dbo.SEL_CONSULTA_ESTOQUE_PEDIDOS_LOTES.NR_QUANTIDADE_PEDIDOS, 0) ")
           .AppendLine("    - ISNULL(dbo.SEL_CONSULTA_ESTOQUE_ORCAMENTOS_LOTES.NR_QUANTIDADE_ORCAMENTO, 0) AS QuantidadeTotal")
           .AppendLine("FROM ")
           .AppendLine("	TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES")
           .AppendLine("	INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL")
           .AppendLine("	INNER JOIN TBL_LOTES ON TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_LOTE = TBL_LOTES.CD_LOTE")
           .AppendLine("	LEFT OUTER JOIN TBL_ENTIDADES ON TBL_LOTES.CD_FORNECEDOR = TBL_ENTIDADES.CD_ENTIDADE")
           .AppendLine("	LEFT OUTER JOIN TBL_MATERIAIS_ESTOQUE_LOTES ON TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_LOTE = TBL_MATERIAIS_ESTOQUE_LOTES.CD_LOTE ")
           .AppendLine("	AND TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_MATERIAL = TBL_MATERIAIS_ESTOQUE_LOTES.CD_MATERIAL")
           .AppendLine("	LEFT OUTER JOIN dbo.SEL_CONSULTA_ESTOQUE_REQUISICAO_LOTES WITH (NOLOCK) ON TBL_MATERIAIS_ESTOQUE_LOTES.CD_MATERIAL = dbo.SEL_CONSULTA_ESTOQUE_REQUISICAO_LOTES.CD_MATERIAL")
           .AppendLine("	AND TBL_MATERIAIS_ESTOQUE_LOTES.CD_LOTE = dbo.SEL_CONSULTA_ESTOQUE_REQUISICAO_LOTES.CD_LOTE")
           .AppendLine("	LEFT OUTER JOIN dbo.SEL_CONSULTA_ESTOQUE_PEDIDOS_LOTES WITH (NOLOCK) ON dbo.TBL_MATERIAIS_ESTOQUE_LOTES.CD_MATERIAL = dbo.SEL_CONSULTA_ESTOQUE_PEDIDOS_LOTES.CD_MATERIAL")
           .AppendLine("	AND dbo.TBL_MATERIAIS_ESTOQUE_LOTES.CD_LOTE = dbo.SEL_CONSULTA_ESTOQUE_PEDIDOS_LOTES.CD_LOTE")
           .AppendLine("	LEFT OUTER JOIN dbo.SEL_CONSULTA_ESTOQUE_ORCAMENTOS_LOTES WITH (NOLOCK) ON dbo.TBL_MATERIAIS_ESTOQUE_LOTES.CD_MATERIAL = dbo.SEL_CONSULTA_ESTOQUE_ORCAMENTOS_LOTES.CD_MATERIAL")
           .AppendLine("	AND dbo.TBL_MATERIAIS_ESTOQUE_LOTES.CD_LOTE = dbo.SEL_CONSULTA_ESTOQUE_ORCAMENTOS_LOTES.CD_LOTE")
           .AppendLine("WHERE ")
           .AppendLine("	" + filtro)
           .ToString();
        }

        private static string FormatarCodigo(string codigo)
        {
            // Parses with the invariant culture and writes the number back, so " 42 " becomes "42"
            // and "-7" stays "-7". Text that is not an integer throws FormatException, null throws
            // ArgumentNullException, and a value beyond the long range throws OverflowException.
            return long.Parse(codigo, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private static string FormatarListaCodigos(string codigos, char separador, string juncao)
        {
            // Splits on the separator, drops empty and blank entries, parses each with
            // FormatarCodigo and joins the results. For example, "1,,2, 3" with ',' and ","
            // becomes "1,2,3", and one bad entry throws for the whole list.
            return string.Join(juncao, codigos.Split(new[] { separador }, StringSplitOptions.RemoveEmptyEntries)
                                              .Where(c => c.Trim() != "")
                                              .Select(FormatarCodigo));
        }
    }
}
