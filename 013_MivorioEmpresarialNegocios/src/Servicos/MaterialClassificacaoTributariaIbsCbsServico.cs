/*
 * Manages the links between a material and IBS/CBS tax classification records. It reads them one
 * at a time or per material, saves one after validation, deletes one, and replaces a material's
 * whole set from a JSON list returned by an API. Each public method records problems through
 * AdicionarErro and then checks AnyErros before its write or mapping step, so validation has to
 * run before the step it guards. Saving goes from ValidarGravarDados to GravarDados. Import goes
 * through ProcessarDadosMateriais, which filters the JSON rows by each material's NCM, builds new
 * links in GravarDadosImportacaoApiBigData and swaps them in with
 * ExcluirIncluirDadosImportacaoApiBigData.
 */
using AutoMapper;
using Newtonsoft.Json;
using nMivorio.Utils;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    /// <summary>
    /// AdicionarErro, AnyErros, Response and Mapper are not declared here and come from
    /// AbstractServico. An error added by one helper is seen by every later helper in the same
    /// call, which is how a failed validation stops the write.
    /// </summary>
    public class MaterialClassificacaoTributariaIbsCbsServico : AbstractServico, IMaterialClassificacaoTributariaIbsCbsServico, IAutoInjecao
    {
        /// <summary>
        /// Materials are read through this repository and link rows through the material
        /// classification repository. Classifications are read in batches through the
        /// classification repository, and one at a time through the classification service in
        /// Gravar.
        /// </summary>
        private readonly INovoMaterialRepositorio _novoMaterialRepositorio;
        private readonly IClassificacaoTributariaIbsCbsRepositorio _classificacaoTributariaIbsCbsRepositorio;
        private readonly IMaterialClassificacaoTributariaIbsCbsRepositorio _materialClassificacaoTributariaIbsCbsRepositorio;
        private readonly IClassificacaoTributariaIbsCbsServico _classificacaoTributariaIbsCbsServico;

        public MaterialClassificacaoTributariaIbsCbsServico(
            IMapper mapper,
            INovoMaterialRepositorio novoMaterialRepositorio,
            IClassificacaoTributariaIbsCbsRepositorio classificacaoTributariaIbsCbsRepositorio,
            IMaterialClassificacaoTributariaIbsCbsRepositorio materialClassificacaoTributariaIbsCbsRepositorio,
            IClassificacaoTributariaIbsCbsServico classificacaoTributariaIbsCbsServico) : base(mapper)
        {
            _novoMaterialRepositorio = novoMaterialRepositorio;
            _classificacaoTributariaIbsCbsRepositorio = classificacaoTributariaIbsCbsRepositorio;
            _materialClassificacaoTributariaIbsCbsRepositorio = materialClassificacaoTributariaIbsCbsRepositorio;
            _classificacaoTributariaIbsCbsServico = classificacaoTributariaIbsCbsServico;
        }

        public ServicoResposta<MaterialClassificacaoTributariaIbsCbsDto> ObterPorId(long idMaterialClassificacaoTributariaIbsCbs)
        {
            // A non-positive id skips the repository and yields null. ValidarRegistroLocalizado
            // then reports it as not found, and MapearRetorno returns null instead of mapping.
            var materialClassificacaoTributariaIbsCbs = ObterMateriaisClassificacaoTributariaIbsCbsPorId(idMaterialClassificacaoTributariaIbsCbs);

            ValidarRegistroLocalizado(materialClassificacaoTributariaIbsCbs?.Codigo);

            return Response(MapearRetorno(materialClassificacaoTributariaIbsCbs));
        }

        public ServicoResposta<List<MaterialClassificacaoTributariaIbsCbsDto>> ObterRegistrosPorIdMaterial(int idMaterial)
        {
            // Records are read only for a positive material id; otherwise the list is empty and
            // MapearRetornos maps nothing.
            var listaMaterialClassificacaoTributariaIbsCbs = ObterMateriaisClassificacaoTributariaIbsCbsPorIdMaterial(idMaterial);

            return Response(MapearRetornos(listaMaterialClassificacaoTributariaIbsCbs));
        }

        public ServicoResposta<long> Gravar(MaterialClassificacaoTributariaIbsCbsDto dto)
        {
            // A DTO that fails its validator returns 0 at once, before any lookup is made.
            if (IsDtoValido<MaterialClassificacaoTributariaIbsCbsDto, MaterialClassificacaoTributariaIbsCbsDtoValidator>(dto) == false)
            {
                return Response(0L);
            }

            var material = ObterMaterialPorId(dto.IdMaterial);
            // The links are read for the material found in the database, not for the raw dto id.
            // An unknown material therefore gives an empty list and only the not-registered error.
            var listaMaterialClassificacaoTributariaIbsCbs = ObterMateriaisClassificacaoTributariaIbsCbsPorIdMaterial(material?.Codigo ?? 0);
            // The Dados of this response is what ValidarGravarDados checks for null to report a
            // missing classification.
            var classificacaoTributariaIbsCbs = _classificacaoTributariaIbsCbsServico.ObterPorId(dto.IdClassificacaoTributariaIbsCbs.Value).Dados;

            ValidarGravarDados(dto, material, classificacaoTributariaIbsCbs, listaMaterialClassificacaoTributariaIbsCbs);

            // GravarDados returns 0 when any check above failed, otherwise the value returned by
            // InserirAtualizar.
            return Response(GravarDados(dto));
        }

        public ServicoResposta Excluir(long idMaterialClassificacaoTributariaIbsCbs)
        {
            var materialClassificacaoTributariaIbsCbs = ObterMateriaisClassificacaoTributariaIbsCbsPorId(idMaterialClassificacaoTributariaIbsCbs);

            ValidarRegistroLocalizado(materialClassificacaoTributariaIbsCbs?.Codigo);
            // ExcluirDados deletes only when no error was recorded, so a record that was not found
            // is never passed to Deletar.
            ExcluirDados(materialClassificacaoTributariaIbsCbs);

            return Response();
        }

        public ServicoResposta ImportarDadosApiBigDataNcm(int idMaterial, string jsonDadosApi)
        {
            // The single id is turned into a list so that both overloads share
            // ProcessarDadosMateriais.
            ProcessarDadosMateriais(UtilitarioObjeto.ConverterParaLista(idMaterial), jsonDadosApi);

            return Response();
        }

        public ServicoResposta ImportarDadosApiBigDataNcm(List<int> listaIdMaterial, string jsonDadosApi)
        {
            // A null list becomes empty, which IsRetornoApiBigDataNcmValido reports as no material
            // informed.
            ProcessarDadosMateriais(listaIdMaterial ?? new List<int>(), jsonDadosApi);

            return Response();
        }

        private MaterialClassificacaoTributariaIbsCbsDto MapearRetorno(MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributariaIbsCbs)
        {
            // Any recorded error, such as the not-found one, yields null instead of mapping a
            // possibly null entity.
            if (!AnyErros())
            {
                return Mapper.Map<MaterialClassificacaoTributariaIbsCbsDto>(materialClassificacaoTributariaIbsCbs);
            }

            return null;
        }

        private List<MaterialClassificacaoTributariaIbsCbsDto> MapearRetornos(List<MaterialClassificacaoTributariaIbsCbs> listaMaterialClassificacaoTributariaIbsCbs)
        {
            if (AnyErros())
            {
                return new List<MaterialClassificacaoTributariaIbsCbsDto>();
            }

            // The material is read once, from the first row, because the rows come from a single
            // material's lookup. An empty list gives id 0 and a null material.
            var material = ObterMaterialPorId(listaMaterialClassificacaoTributariaIbsCbs.FirstOrDefault()?.CodigoMaterial ?? 0);
            // Classifications are fetched in one call for the distinct ids and matched in memory
            // by CodigoId below, instead of one query per row.
            var listaClassificacaoTributariaIbsCbs = _classificacaoTributariaIbsCbsRepositorio.ObterRegistrosPorIds(listaMaterialClassificacaoTributariaIbsCbs.ConvertAll(x => x.CodigoClassificacaoTributariaIbsCbs).Distinct().ToList());

            return listaMaterialClassificacaoTributariaIbsCbs.ConvertAll(item =>
            {
                var dto = Mapper.Map<MaterialClassificacaoTributariaIbsCbsDto>(item);
                var classificacaoTributariaIbsCbs = listaClassificacaoTributariaIbsCbs.FirstOrDefault(x => x.CodigoId == item.CodigoClassificacaoTributariaIbsCbs);

                // Material and classification fields are filled from the lookups. A classification
                // missing from the batch leaves its three fields null.
                dto.NumeroNcm = material?.CodigoNcm;
                dto.DescricaoMaterial = material?.Descricao;
                dto.CodigoClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs?.CodigoClassificacaoTributaria;
                dto.CodigoCstClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs?.CodigoCstIbsCbs;
                dto.DescricaoClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs?.DescricaoClassificacaoTributaria;
                dto.IsCalcularIbsMunicipal = item.IsCalcularIbsMunicipal;
                dto.IsCalcularIbsEstadual = item.IsCalcularIbsEstadual;
                dto.IsCalcularCbs = item.IsCalcularCbs;

                return dto;
            });
        }

        private void ValidarGravarDados(MaterialClassificacaoTributariaIbsCbsDto dto, Material material, ClassificacaoTributariaCstIbCb classificacaoTributariaIbsCbs, List<MaterialClassificacaoTributariaIbsCbs> listaMaterialClassificacaoTributariaIbsCbs)
        {
            if (material == null)
            {
                AdicionarErro(nameof(dto.IdMaterial), "Material não cadastrado!");
            }

            if (classificacaoTributariaIbsCbs == null)
            {
                AdicionarErro(nameof(dto.IdClassificacaoTributariaIbsCbs), "Classificação tributária IBS/CBS não cadastrada!");
            }

            // The row whose Codigo equals dto.Id is excluded so that an edit does not clash with
            // itself. For example, with rows {1: classification 7, 2: classification 9}, saving Id
            // 1 with classification 9 finds row 2 and fails, while saving Id 1 with 7 passes.
            if (classificacaoTributariaIbsCbs != null && listaMaterialClassificacaoTributariaIbsCbs.Any(x => x.Codigo != dto.Id && x.CodigoClassificacaoTributariaIbsCbs == classificacaoTributariaIbsCbs.CodigoId))
            {
                AdicionarErro(nameof(dto.IdClassificacaoTributariaIbsCbs), "Já existe um registro com essa classificação tributária IBS/CBS vinculada!");
            }

            // At most one row per material may be IsPadrao. The same self-exclusion applies, so
            // re-saving the current default is allowed.
            if (dto.IsPadrao && listaMaterialClassificacaoTributariaIbsCbs.Any(x => x.Codigo != dto.Id && x.IsPadrao))
            {
                AdicionarErro(nameof(dto.IsPadrao), "Já existe um registro cadastrado como padrão!");
            }
        }

        private long GravarDados(MaterialClassificacaoTributariaIbsCbsDto dto)
        {
            // This covers every error recorded during the call, including the validator's, before
            // anything is written.
            if (AnyErros())
            {
                return 0;
            }

            var materialClassificacaoTributariaIbsCbs = Mapper.Map<MaterialClassificacaoTributariaIbsCbs>(dto);

            return _materialClassificacaoTributariaIbsCbsRepositorio.InserirAtualizar(materialClassificacaoTributariaIbsCbs);
        }

        private void ValidarRegistroLocalizado(long? idMaterialClassificacaoTributariaIbsCbs)
        {
            // Null and non-positive codes both count as not found, since GetValueOrDefault turns
            // null into 0.
            if (idMaterialClassificacaoTributariaIbsCbs.GetValueOrDefault() <= 0)
            {
                AdicionarErro("Não foi localizado um registro para o código informado!");
            }
        }

        private void ExcluirDados(MaterialClassificacaoTributariaIbsCbs materialClassificacaoTributariaIbsCbs)
        {
            if (!AnyErros())
            {
                _materialClassificacaoTributariaIbsCbsRepositorio.Deletar(materialClassificacaoTributariaIbsCbs);
            }
        }

        private void ProcessarDadosMateriais(List<int> listaIdMaterial, string jsonDadosApi)
        {
            // The JSON is parsed first, and materials are loaded only when at least one usable API
            // row exists.
            var listaDadosApi = ConverterJsonApiBigDataNcm(jsonDadosApi);
            var listaMaterial = listaDadosApi.Any() ? ObterMateriaisPorIds(listaIdMaterial) : new List<Material>();

            // Besides its own two checks, this returns false if any error was already recorded,
            // which skips the whole loop.
            if (IsRetornoApiBigDataNcmValido(listaIdMaterial, listaDadosApi))
            {
                // Each material is handled on its own. A failure adds an error and the loop moves
                // on, so materials that pass are still written even when others fail.
                foreach (var idMaterial in listaIdMaterial)
                {
                    var material = listaMaterial.FirstOrDefault(x => x.Codigo == idMaterial);
                    var codigoNcmMaterial = material?.CodigoNcm?.RemoverCaracteresEspeciais() ?? "";
                    // The material's NCM and each row's NCM both go through
                    // RemoverCaracteresEspeciais, so they are compared in the same form. A
                    // material without an NCM gets no rows and fails validation.
                    var listaDadosApiPorNcm = !string.IsNullOrWhiteSpace(codigoNcmMaterial) ? listaDadosApi.Where(x => x.CodigoNcm.RemoverCaracteresEspeciais() == codigoNcmMaterial).ToList() : new List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto>();
                    var mensagem = ValidarDadosImportacaoApiBigDataNcm(idMaterial, material, listaDadosApiPorNcm);

                    if (string.IsNullOrWhiteSpace(mensagem))
                    {
                        GravarDadosImportacaoApiBigData(material, listaDadosApiPorNcm);
                    }
                    else
                    {
                        AdicionarErro(mensagem);
                    }
                }
            }
        }

        private List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto> ConverterJsonApiBigDataNcm(string jsonDadosApi)
        {
            // A null string becomes empty, for which JsonConvert.DeserializeObject returns null;
            // that null is replaced by an empty list, while malformed JSON throws. Null entries
            // and entries with a blank CodigoNcm are dropped, so they can never match a material.
            return (JsonConvert.DeserializeObject<List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto>>(jsonDadosApi ?? "") ?? new List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto>()).Where(x => x != null && !string.IsNullOrWhiteSpace(x.CodigoNcm)).ToList();
        }

        private bool IsRetornoApiBigDataNcmValido(List<int> listaIdMaterial, List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto> listaDadosApi)
        {
            if (listaDadosApi.Any() == false)
            {
                AdicionarErro("A API não retornou dados para serem importados!");
            }

            if (listaIdMaterial.Any() == false)
            {
                AdicionarErro("Nenhum material foi informado para ser importado!");
            }

            return !AnyErros();
        }

        private string ValidarDadosImportacaoApiBigDataNcm(int idMaterial, Material material, List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto> listaDadosApiPorNcm)
        {
            // Checks stop at the first failure, and an empty string means success. A negative id
            // passes this test but fails the next one, since ObterMateriaisPorIds never loads
            // non-positive ids.
            if (idMaterial == 0)
            {
                return $"Código do material '{idMaterial}' inválido";
            }

            if (material == null)
            {
                return $"Material '{idMaterial}' não cadastrado!";
            }

            if (listaDadosApiPorNcm.Any() == false)
            {
                return $"Não há registros para o NCM do material '{idMaterial}', a serem importados!";
            }

            return "";
        }

        private void GravarDadosImportacaoApiBigData(Material material, List<ApiBigDataTabelaNcmRelacaoIbsCbsRetornoDto> listaDadosApiPorNcm)
        {
            var listaRegistrosIncluir = new List<MaterialClassificacaoTributariaIbsCbs>();
            // Every classification named by the material's rows is read in one call by
            // classification code and matched in memory below.
            var listaClassificacaoTributariaIbsCbs = _classificacaoTributariaIbsCbsRepositorio.ObterRegistrosPorCodigosClassificacaoTributaria(listaDadosApiPorNcm.ConvertAll(x => x.CodigoClassificacaoTributaria).Distinct().ToList());

            listaDadosApiPorNcm.ForEach(item =>
            {
                var classificacaoTributariaIbsCbs = listaClassificacaoTributariaIbsCbs.FirstOrDefault(x => x.CodigoClassificacaoTributaria == item.CodigoClassificacaoTributaria);

                // A code with no classification adds an error and skips only that row. The
                // remaining rows are still collected and saved for this material.
                if (classificacaoTributariaIbsCbs == null)
                {
                    AdicionarErro($"Classificação tributária IBS/CBS não encontrada para o código '{item.CodigoClassificacaoTributaria}'!");

                    return;
                }

                // Rows whose Cst is one of these four codes get all three calculation flags set to
                // false. For example, Cst "410" gives false for IBS municipal, IBS state and CBS,
                // while any other value gives true for all three.
                bool isNaoCalcular = new List<string> { "400", "410", "550", "620" }.Contains(item.Cst);

                listaRegistrosIncluir.Add(new MaterialClassificacaoTributariaIbsCbs
                {
                    CodigoMaterial = material.Codigo,
                    CodigoClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs.CodigoId,
                    DataFim = item.DataFim,
                    IsPadrao = item.IsPadrao,
                    IsRegraProduto = item.IsRegraProduto,
                    IsCalcularIbsMunicipal = !isNaoCalcular,
                    IsCalcularIbsEstadual = !isNaoCalcular,
                    IsCalcularCbs = !isNaoCalcular
                });
            });

            ExcluirIncluirDadosImportacaoApiBigData(material, listaRegistrosIncluir);
        }

        private void ExcluirIncluirDadosImportacaoApiBigData(Material material, List<MaterialClassificacaoTributariaIbsCbs> listaRegistrosIncluir)
        {
            // When no row was built, the material's existing links are left untouched instead of
            // being deleted.
            if (listaRegistrosIncluir.Any() == false)
            {
                return;
            }

            // Import replaces the material's whole set, with one repository call per row. Every
            // existing link is deleted, including ones saved through Gravar, before the new rows
            // are inserted.
            var listaToDelete = ObterMateriaisClassificacaoTributariaIbsCbsPorIdMaterial(material.Codigo);

            listaToDelete.ForEach(x => { _materialClassificacaoTributariaIbsCbsRepositorio.Deletar(x); });
            listaRegistrosIncluir.ForEach(x => { _materialClassificacaoTributariaIbsCbsRepositorio.Inserir(x); });
        }

        private List<MaterialClassificacaoTributariaIbsCbs> ObterMateriaisClassificacaoTributariaIbsCbsPorIdMaterial(int idMaterial)
        {
            // Non-positive ids return an empty list without a repository call, which Gravar relies
            // on when the material was not found.
            if (idMaterial > 0)
            {
                return _materialClassificacaoTributariaIbsCbsRepositorio.ObterPorIdMaterial(idMaterial);
            }

            return new List<MaterialClassificacaoTributariaIbsCbs>();
        }

        private MaterialClassificacaoTributariaIbsCbs ObterMateriaisClassificacaoTributariaIbsCbsPorId(long idMaterialClassificacaoTributariaIbsCbs)
        {
            // Non-positive ids return null without a repository call, which callers report as not
            // found.
            if (idMaterialClassificacaoTributariaIbsCbs > 0)
            {
                return _materialClassificacaoTributariaIbsCbsRepositorio.ObterPorId(idMaterialClassificacaoTributariaIbsCbs);
            }

            return null;
        }

        private Material ObterMaterialPorId(int idMaterial)
        {
            // Non-positive ids give null, which ValidarGravarDados reports as an unregistered
            // material.
            if (idMaterial > 0)
            {
                return _novoMaterialRepositorio.ObterPorId(idMaterial);
            }

            return null;
        }

        private List<Material> ObterMateriaisPorIds(List<int> listaIdMaterialBase)
        {
            // Duplicates and non-positive ids are removed; if none remain, the repository is not
            // called.
            var listaIdMaterial = listaIdMaterialBase.Distinct().Where(x => x > 0).ToList();

            if (listaIdMaterial.Any())
            {
                return _novoMaterialRepositorio.ObterRegistrosPorIds(listaIdMaterial);
            }

            return new List<Material>();
        }
    }
}
