/*
 * For each given material, creates or reuses two derived material records, one industrialized and
 * one for consumed inputs. They copy unit, tax and classification data from the stored original,
 * and the user is asked before a same-named record is registered again. The two new codes are then
 * linked: the input becomes the technical sheet of the industrialized record, and the
 * industrialized record becomes an aggregate of the original. Separately, when the nature record
 * of an entry asks for taxes to be imported from the XML, the tax situation code of one entry-note
 * item is rewritten with SQL through the inherited bcd.
 */
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Compras;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Importacoes.Enumeradores;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Materiais;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Negocios.Importacoes.NFe
{
    public class ImportacaoNFeItemServico : RepositorioBasico
    {
        private readonly MaterialRepositorio _materialRepositorio;

        public ImportacaoNFeItemServico(IRepositorioBase repositorioBase) : base(repositorioBase) 
        {
            // Built on the same repositorioBase handed to the base class, so material work and bcd
            // commands go through one underlying repository.
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
        } 

        /// <summary>
        /// Returns the existing code when the user declines to register again, otherwise the code
        /// of a freshly inserted record.
        /// </summary>
        private int InserirMaterialIndustrializadoInsumo(Material item, TipoMaterial tipoMaterial)
        {
            var nomeMaterial = tipoMaterial == TipoMaterial.Industrializado ? "INDUSTRIALIZADO" : "INSUMOS CONSUMIDOS";

            var codigoProduto = ObterMaterialCadastrado(item, nomeMaterial);

            // A positive code means a record with the combined name already exists; zero or less
            // sends the flow straight to insertion.
            if (codigoProduto > 0)
            {
                // Shows a modal Yes/No dialog, so this path blocks until the user answers and
                // needs to run where a UI can be shown.
                var resultado = MessageBox.Show($"Já existe um produto cadastrado com o nome: {item.Descricao} {nomeMaterial}. Cadastrar novamente ? ", "ATENÇÃO", MessageBoxButtons.YesNo);

                if (resultado == DialogResult.Yes)
                {
                    return InserirMaterial(ObterMaterial(item, tipoMaterial));
                }
                else
                    return codigoProduto;
            }
            else
                return InserirMaterial(ObterMaterial(item, tipoMaterial));
        }

        private Material ObterMaterial(Material material, TipoMaterial tipoMaterial)
        {            
            // Reloads the stored record by the item's code, because unit, NCM, identification and
            // PIS/COFINS codes are taken from it rather than from the incoming item.
            var materialOriginal = _materialRepositorio.ObterEntidade<Material>(material.CodigoMaterial);

            var novoMaterial = new Material
            {
                CodigoMaterial = _materialRepositorio.ObterProximoCodigoMaterialDisponivel(),
                Descricao = GerarDescricao(material, tipoMaterial),
                DescricaoNf = GerarDescricao(material, tipoMaterial),
                CodigoUnidade = materialOriginal.CodigoUnidade
            };
            // The incoming value wins when it is set (subgroup above zero, ECF code non-empty);
            // otherwise the stored value is kept.
            novoMaterial.CodigoSubgrupo = material.CodigoSubgrupo > 0 ? material.CodigoSubgrupo : materialOriginal.CodigoSubgrupo;
            novoMaterial.SituacaoTriburarioEcf = string.IsNullOrEmpty(material.SituacaoTriburarioEcf) ? materialOriginal.SituacaoTriburarioEcf : material.SituacaoTriburarioEcf;
            novoMaterial.CodigoTipoItem = tipoMaterial == TipoMaterial.Industrializado ? "04" : "01";
            // Suffixes keep the identifications of the two derived records apart, e.g. "ABC"
            // becomes "ABCI" for the industrialized record or "ABCIC" for the input record.
            novoMaterial.CodigoIdentificacao = materialOriginal.CodigoIdentificacao + (tipoMaterial == TipoMaterial.Industrializado ? "I" : "IC");
            novoMaterial.CodigoFilialMaterial = materialOriginal.CodigoFilialMaterial;
            // Zero codes become null, so the new record stores no reference instead of a reference
            // to code 0; the same applies to the next five fields.
            novoMaterial.CodigoSituacaoTributariaPisSaida = materialOriginal.CodigoSituacaoTributariaPisSaida == 0 ? null : materialOriginal.CodigoSituacaoTributariaPisSaida;
            novoMaterial.CodigoSituacaoTributariaPisMaterial = materialOriginal.CodigoSituacaoTributariaPisMaterial == 0 ? null : materialOriginal.CodigoSituacaoTributariaPisMaterial;
            novoMaterial.CodigoSituacaoTributariaPisEntrada = materialOriginal.CodigoSituacaoTributariaPisEntrada == 0 ? null : materialOriginal.CodigoSituacaoTributariaPisEntrada;
            novoMaterial.CodigoSituacaoTributariaPisCofinsSaida = materialOriginal.CodigoSituacaoTributariaPisCofinsSaida == 0 ? null : materialOriginal.CodigoSituacaoTributariaPisCofinsSaida;
            novoMaterial.CodigoSituacaoTributariaCofinsMaterial = materialOriginal.CodigoSituacaoTributariaCofinsMaterial == 0 ? null : materialOriginal.CodigoSituacaoTributariaCofinsMaterial;
            novoMaterial.CodigoMaterialFracionado = materialOriginal.CodigoMaterialFracionado == 0 ? null : materialOriginal.CodigoMaterialFracionado;
            novoMaterial.DataCadastro = DateTime.Now;
            novoMaterial.DataAtualizacao = DateTime.Now;
            novoMaterial.DataUltimaCompra = DateTime.Now;
            novoMaterial.DataUltimaVenda = DateTime.Now;
            novoMaterial.Ativo = true;
            // Takes the first two characters of the stored NCM, e.g. "84713012" gives "84", so the
            // stored NCM must have at least two characters.
            novoMaterial.CodigoGenero = materialOriginal.CodigoNcm.Substring(0, 2);
            novoMaterial.CodigoCmeDuf = material.CodigoCmeDuf;
            novoMaterial.CodigoCmeFuf = material.CodigoCmeFuf;
            novoMaterial.CodigoGradeTributaria = material.CodigoGradeTributaria;
            novoMaterial.AliquotaIcmsDentroUf = material.AliquotaIcmsDentroUf;
            novoMaterial.CodigoFornecedor = material.CodigoFornecedor;
            return novoMaterial;
        }

        private string GerarDescricao(Material material, TipoMaterial tipoMaterial)
        {
            // The case-sensitive Replace prevents a doubled suffix: "PARAFUSO INDUSTRIALIZADO"
            // gives "PARAFUSO INDUSTRIALIZADO" for the industrialized type, and "parafuso" gives
            // "PARAFUSO INSUMOS CONSUMIDOS" for the input type.
            return $"{material.Descricao.Replace(" INDUSTRIALIZADO", "")} {(tipoMaterial == TipoMaterial.Industrializado ? "Industrializado" : "Insumos Consumidos")}".ToUpper();
        }

        private int InserirMaterial(Material material)
        {
            return _materialRepositorio.InserirMaterial(material);
        }

        private int ObterMaterialCadastrado(Material entidade, string nomeMaterial)
        {
            // Looks up the raw description joined with the upper-case label, e.g. "PARAFUSO
            // INDUSTRIALIZADO".
            return _materialRepositorio.VerificarMaterialFoiCadastrado($"{entidade.Descricao} {nomeMaterial}");
        }

        /// <summary>
        /// Registers the input record as the technical sheet of the industrialized one, with item
        /// and cost type fixed at 1. Audit data, quantity, cost and notes are copied from the input
        /// record.
        /// </summary>
        private void InserirMaterialFichaTecnica(int codigoMaterialAgregado, int codigoMaterialFichaTecnica)
        {
            var materialOriginal = _materialRepositorio.ObterEntidade<Material>(codigoMaterialFichaTecnica);

            var entidade = new MaterialFichaTecnica();

            entidade.CodigoMaterial = codigoMaterialAgregado;
            entidade.CodigoMaterialFichaTecnica = codigoMaterialFichaTecnica;
            entidade.CodigoItem = 1;
            entidade.CodigoTipoCusto = 1;
            entidade.CodigoUsuario = materialOriginal.CodigoUsuario;
            entidade.CodigoUsuarioAtualizou = materialOriginal.CodigoUsuarioAt;
            entidade.DataCadastro = materialOriginal.DataCadastro;
            entidade.DataAtualizacao = materialOriginal.DataAtualizacao;
            entidade.NumeroQuantidade = materialOriginal.QuantidadeUnitaria;
            entidade.ValorCusto = materialOriginal.ValorCustoFinal;
            entidade.DescricaoObs = materialOriginal.Observacao;

            _materialRepositorio.InserirMaterialFichaTecnica(entidade);
        }

        private void InserirMaterialAgregado(int CodigoOriginal, int codigoMaterialAgregado)
        {
            // Audit fields and notes come from the industrialized record, while the link hangs
            // under the original material's code.
            var materialOriginal = _materialRepositorio.ObterEntidade<Material>(codigoMaterialAgregado);

            var entidade = new MaterialAgregado();

            entidade.CodigoItem = 1;
            entidade.CodigoMaterial = CodigoOriginal;
            entidade.CodigoMaterialAgregado = codigoMaterialAgregado;
            entidade.DescricaoObservacao = materialOriginal.Observacao;
            entidade.CodigoUsuario = materialOriginal.CodigoUsuario;
            entidade.CodigoUsuarioAtualizou = materialOriginal.CodigoUsuarioAt;
            entidade.DataCadastro = materialOriginal.DataCadastro;
            entidade.DataAtualizacao = materialOriginal.DataAtualizacao;

            _materialRepositorio.InserirMaterialAgregado(entidade);
        }

        private Cme BuscaNatureza(int codigoNatureza)
        {
            // The filter is built as text, e.g. nature 5102 gives "CD_CME = 5102".
            return bcd.BuscarPorQueryGerador<Cme>($"CD_CME = {codigoNatureza}");
        }

        private void AtualizarCstProduto(int codigoLancamento, int codigoItem, int codigoProduto, string codigoSituacaoTributaria)
        {
            // Null becomes an empty string and single quotes are doubled so the value can sit
            // inside the quoted SQL literal.
            var situacaoTributaria = (codigoSituacaoTributaria ?? "").Replace("'", "''");
            // Only the row matching entry, item and material together is changed.
            bcd.ExecutarComando($"UPDATE TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS SET CD_SITTRIBUTARIA = '{situacaoTributaria}' WHERE CD_ENTRADA = {codigoLancamento} AND CD_ITEM = {codigoItem} AND CD_MATERIAL = {codigoProduto}");
        }

        public void Inserir(List<Material> materiais)
        {
            foreach (var item in materiais)
            {
                // The industrialized record is created before the input record, so each item may
                // show up to two dialogs in that order.
                var codigoMaterialIndustrializavel = InserirMaterialIndustrializadoInsumo(item, TipoMaterial.Industrializado);
                var codigoMaterialInsumoConsumo = InserirMaterialIndustrializadoInsumo(item, TipoMaterial.InsumoConsumo);

                // Links are written only when both codes are positive; otherwise the item gets no
                // technical sheet or aggregate entry.
                if (codigoMaterialIndustrializavel > 0 && codigoMaterialInsumoConsumo > 0)
                {
                    InserirMaterialFichaTecnica(codigoMaterialIndustrializavel, codigoMaterialInsumoConsumo);
                    InserirMaterialAgregado(item.CodigoMaterial, codigoMaterialIndustrializavel);
                }
            }
        }

        public void ValidarConfiguracoesDeImportacaoXMLDaNatureza(int codigoLancamento, int codigoItem, int codigoNatureza, int codigoProduto, int codigoOrigem, string numeroCst)
        {
            var cme = BuscaNatureza(codigoNatureza);

            // When the nature does not ask for XML taxes, the item's stored code is left
            // untouched.
            if (cme.ImportarImpostosConformeXML)
            {
                // A CST of up to two characters gets the origin in front (origin 0 with "60" gives
                // "060"); longer values are kept as they are, and null becomes "".
                var codigoSituacaoTributaria = numeroCst != null && numeroCst.Length <= 2 ? string.Format("{0}{1}", codigoOrigem, numeroCst) : numeroCst ?? "";
                AtualizarCstProduto(codigoLancamento, codigoItem, codigoProduto, codigoSituacaoTributaria);
            }
        }
    }
}
