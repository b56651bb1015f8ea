/*
 * Builds one PluggTo product payload per material from BuscarListaProduto and sends each one
 * through the API client. For every accepted product it inserts or refreshes a row in the
 * MaterialIntegracaoApi control table. When the company has more than one branch, it also passes
 * the response on to the place service. DefinirPropriedades fills the static fields at the start
 * of Integrar, and every helper reads them, so Integrar must run before anything else; each call
 * replaces them. All payloads are assembled from the database before the first request goes out.
 */
using IntegradorPluggTo;
using IntegradorPluggTo.Entities.Product;
using IntegradorPluggTo.Enums;
using LinqKit;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using System;
using System.Collections.Generic;
using System.Linq;
using static Mivorio.Empresarial.Utilitarios.UtilitarioTexto;
using Attribute = IntegradorPluggTo.Entities.Product.Attribute;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public static partial class IntegracaoProdutoServico
    {
        /// <summary>
        /// Configuration for the current run. It supplies the database context, the company and
        /// branch codes and the logging calls that every query and log below rely on. Only
        /// DefinirPropriedades assigns it.
        /// </summary>
        private static DadosConfiguracoesPluggto _configuracao;
        /// <summary>
        /// API client built from the configuration. It sends each product and is also handed to the
        /// place service, so both share one client.
        /// </summary>
        private static IntegrationPluggTo _requisicaoApi;
        private static IntegracaoProdutoPlaceService _integracaoProdutoPlaceService;
        /// <summary>
        /// True when the configured company has more than one Filial row. It decides whether each
        /// accepted product is also sent to IntegrarProdutoPlace.
        /// </summary>
        private static bool _multiplasFiliaisCadastradas;

        /// <summary>
        /// Sends products one at a time. When one product fails, the failure is logged and the loop
        /// continues; the only exception is the wrong-credentials notification, which ends the run.
        /// </summary>
        public static void Integrar(DadosConfiguracoesPluggto configuracao)
        {
            // Must come first, because every later helper reads the static fields this call sets.
            DefinirPropriedades(configuracao);

            _configuracao.GerarArquivoLog("Buscando produtos...");

            // The whole list is built here, so the database reads for every material finish before
            // any request is sent.
            var listaProduto = BuscarListaProdutoPluggTo();

            _configuracao.GerarArquivoLog($"Quantidade produtos: {listaProduto.Count}");

            var contadorProdutos = 1;

            foreach (var produto in listaProduto)
            {
                _configuracao.GerarArquivoLog($"({contadorProdutos}) Integrando produto código: {produto.Sku}");

                try
                {
                    // The SKU travels both inside the payload and as a separate argument to the
                    // client.
                    var resposta = _requisicaoApi.ProductIntegrator(produto, produto.Sku);

                    // Any notification counts as a failure, so the control table is left untouched
                    // for that product.
                    if (resposta.Notifications.Any())
                    {
                        _configuracao.InserirLogErro($"Integrar I: {resposta.Notifications}", TipoServicoIntegracao.PluggToProduto);

                        // Exact-text match on the credentials message. It stops the loop because
                        // the remaining products would hit the same error. Products already
                        // accepted keep their control rows.
                        if (resposta.Notifications.Any(x => x.Value == "Dados de acesso incorretos!"))
                            break;
                    }
                    else
                    {
                        // Without notifications, Value is expected to be a ProductResponse; the
                        // cast throws otherwise, and the catch below logs it.
                        AtualizarTabelaControleProduto((ProductResponse)resposta.Value);
                    }
                }
                catch (Exception excecao)
                {
                    // Exceptions are written to both the error log and the file log. The counter
                    // still advances, so the numbering stays aligned with the list.
                    _configuracao.InserirLogErro($"Integrar II: {excecao.Message}", TipoServicoIntegracao.PluggToProduto);

                    _configuracao.GerarArquivoLog("Erro na integração, mensagem de erro: " + excecao.Message);
                }

                contadorProdutos++;
            }
        }

        /// <summary>
        /// Builds the category path root first: it recurses to the parent before appending its own
        /// description. The accumulator is shared by ref across levels, so the caller must start it
        /// empty. Example with root A, child B, grandchild C: the call for C recurses to A, appends
        /// "A", then " &gt; B", then " &gt; C", giving "A &gt; B &gt; C". Each level costs one
        /// query for its parent.
        /// </summary>
        private static string OrganizarCategoriasEmLista(Categoria categoria, ref string descricaoOrdenadaCategoria)
        {
            var categoriaPai = _configuracao.Contexto.BuscarTodosRegistros<Categoria>(x => x.CodigoCategoria == categoria.CodigoCategoriaPai).FirstOrDefault();

            if (categoriaPai is not null)
                OrganizarCategoriasEmLista(categoriaPai, ref descricaoOrdenadaCategoria);

            // Only the first (root) segment is written without the " > " separator.
            if (descricaoOrdenadaCategoria.Length > 0)
                descricaoOrdenadaCategoria += " > " + categoria.DescricaoCategoria;
            else
                descricaoOrdenadaCategoria += categoria.DescricaoCategoria;

            return descricaoOrdenadaCategoria;
        }

        private static void DefinirPropriedades(DadosConfiguracoesPluggto configuracao)
        {
            _configuracao = configuracao;

            _requisicaoApi = new IntegrationPluggTo(configuracao);

            _integracaoProdutoPlaceService = new IntegracaoProdutoPlaceService(_configuracao, _requisicaoApi);

            // Counts only the branches of the configured company.
            _multiplasFiliaisCadastradas = BuscarListaFilial().Count() > 1;
        }

        private static List<Product> BuscarListaProdutoPluggTo()
        {
            var listaPluggToProduto = new List<Product>();

            // Distinct relies on Material's equality to drop repeated entries before one payload
            // is built per material.
            foreach (var material in BuscarListaProduto().Distinct().ToList())
                listaPluggToProduto.Add(GerarProdutoPluggTo(material));

            return listaPluggToProduto;
        }

        /// <summary>
        /// Finds this material's PluggTo control row for the configured company and branch. If one
        /// exists, its date is refreshed; otherwise a new active row is inserted.
        /// </summary>
        private static void AtualizarTabelaControleProduto(ProductResponse productResponse)
        {
            // External holds the material code set in GerarProdutoPluggTo. Convert.ToInt32 throws
            // on a non-numeric value, and Integrar's catch logs that case.
            var materialInserido = BuscarMaterialJaIntegrado()
                .Where(x => x.CodigoMaterial == Convert.ToInt32(productResponse.Product.External) &&
                            x.CodigoEmpresa == _configuracao.CodigoEmpresa &&
                            x.CodigoFilial == _configuracao.CodigoFilial &&
                            x.NumeroPlataformaIntegracao == ETipoPlataformaIntegracao.PluggTo)
                .FirstOrDefault();

            if (materialInserido is not null)
            {
                materialInserido.DataIntegracao = DateTime.Now;

                _configuracao.Contexto.Atualizar(materialInserido);
            }
            else
            {
                _configuracao.Contexto.Inserir(GerarLogIntegracaoPluggTo(productResponse));
            }
            
            // The place integration runs only after the control row has been written.
            if (_multiplasFiliaisCadastradas)
                _integracaoProdutoPlaceService.IntegrarProdutoPlace(productResponse);
        }

        /// <summary>
        /// Returns the promotional value of the first promotion whose window contains the current
        /// time, for this material, company and branch. Both ends of the window are inclusive. It
        /// returns 0 when no promotion matches. Example: a promotion starting yesterday and ending
        /// tomorrow is used.
        /// </summary>
        private static double BuscarValidarPromocaoProduto(Material material)
        {
            var valorPromocao = 0d;

            var listaPromocaoProduto = BuscarListaPromocao()
                .Where(x => x.CodigoMaterial == material.Codigo && x.CodigoEmpresa == _configuracao.CodigoEmpresa && x.CodigoFilial == _configuracao.CodigoFilial)
                .ToList();

            if (listaPromocaoProduto != null && listaPromocaoProduto.Count > 0)
            {
                foreach (var produtoPromocao in listaPromocaoProduto)
                {
                    if (produtoPromocao.DataInicio <= DateTime.Now && produtoPromocao.DataFim >= DateTime.Now)
                    {
                        return Convert.ToDouble(produtoPromocao.ValorPromocional);
                    }
                }
            }

            return valorPromocao;
        }

        /// <summary>
        /// Stock comes from the almoxarifado view rows flagged BoolIntegrarEcommerce, as the sum of
        /// entradas minus saidas. The kardex is read only when no flagged row exists. Example:
        /// flagged rows (10 in, 3 out) and (5 in, 0 out) give 12. The result is 0 when neither
        /// source has rows.
        /// </summary>
        private static long BuscarValidarEstoqueProduto(Material material)
        {
            var estoqueProduto = 0L;

            var listaEstoqueProduto = BuscarListaTabelaEstoquePrecoAlmoxarifado()
                .Where(x => x.CodigoMaterial == material.Codigo && x.CodigoFilial == _configuracao.CodigoFilial && x.CodigoEmpresa == _configuracao.CodigoEmpresa && x.BoolIntegrarEcommerce).ToList();

            if (listaEstoqueProduto.Count > 0)
            {
                estoqueProduto = Convert.ToInt64(listaEstoqueProduto.Sum(x => (x.NumeroEntrada - x.NumeroSaida)));
            }
            else
            {
                var estoqueKardex = BuscarListaTabelaEstoqueKardex()
                    .Where(x => x.CodigoMaterial == material.Codigo && x.CodigoFilial == _configuracao.CodigoFilial && x.CodigoEmpresa == _configuracao.CodigoEmpresa)
                    .ToList();

                if (estoqueKardex.Count > 0)
                {
                    estoqueProduto = Convert.ToInt64(estoqueKardex.Sum(x => (x.NumeroEntrada - x.NumeroSaida)));
                }
            }

            return estoqueProduto;
        }

        /// <summary>
        /// Null when the material has no brand code or no brand row matches it.
        /// </summary>
        private static string BuscarValidarMarcaProduto(Material material)
        {
            var listaMarca = material.CodigoMarca.HasValue ? BuscarListaMarca(material.CodigoMarca.Value).FirstOrDefault()?.Descricao : null;

            return listaMarca ?? null;
        }

        /// <summary>
        /// Same rule as the brand: null when there is no model code or no matching model row.
        /// </summary>
        private static string BuscarValidarModeloProduto(Material material)
        {
            var listaModelo = material.CodigoModelo.HasValue ? BuscarListaModelo(material.CodigoModelo.Value).FirstOrDefault()?.DescricaoModelo : null;

            return listaModelo ?? null;
        }

        /// <summary>
        /// Produces one Categorie per category linked to the material. Each is named by its full
        /// root-to-leaf path from OrganizarCategoriasEmLista, and the list is empty when none are
        /// linked.
        /// </summary>
        private static List<Categorie> BuscarValidarCategoriaProduto(Material material)
        {
            var categorieProduto = new List<Categorie>();

            var listaCategoriaProduto = BuscarListaCategoria(material.Codigo).ToList();

            if (listaCategoriaProduto != null && listaCategoriaProduto.Count > 0)
            {
                foreach (var categoria in listaCategoriaProduto)
                {
                    // A fresh accumulator for each category keeps the paths from running into one
                    // another.
                    string descricaoOrdenadaCategoria = string.Empty;

                    categorieProduto.Add(new Categorie()
                    {
                        Name = OrganizarCategoriasEmLista(categoria, ref descricaoOrdenadaCategoria)
                    });

                    descricaoOrdenadaCategoria = string.Empty;
                }
            }

            return categorieProduto;
        }

        /// <summary>
        /// Two modes. With tempoDaGarantia true it returns only the digits of the warranty
        /// description; otherwise it returns the full description. Both modes return null when the
        /// material has no warranty type or no row matches. GerarProdutoPluggTo converts the digit
        /// form with Convert.ToInt64, which turns null into 0.
        /// </summary>
        private static string BuscarValidarGarantiaProduto(Material material, bool tempoDaGarantia = false)
        {
            var listaGarantiaProduto = material.CodigoTipoGarantia.HasValue ? BuscarListaGarantia(material.CodigoTipoGarantia.Value).FirstOrDefault() : null;

            if (listaGarantiaProduto != null && tempoDaGarantia)
                return listaGarantiaProduto.DescricaoTipoGarantia.SomenteNumeros().ToString();

            return listaGarantiaProduto != null && !tempoDaGarantia ? listaGarantiaProduto.DescricaoTipoGarantia : null;
        }

        /// <summary>
        /// The stored measures and gross weight are copied as they are, with no unit conversion.
        /// </summary>
        private static Dimension BuscarValidarDimensaoProduto(Material material)
        {
            return new Dimension()
            {
                Length = Convert.ToDouble(material.Comprimento),
                Width = Convert.ToDouble(material.Largura),
                Height = Convert.ToDouble(material.Altura),
                Weight = Convert.ToDouble(material.PesoBruto)
            };
        }

        /// <summary>
        /// Images arrive already ordered, principal first and then by update date. Entries whose
        /// URL is not absolute are skipped and do not use up an order number. Example: a principal
        /// image, one invalid URL and two valid others give orders 0, 1 and 2.
        /// </summary>
        private static List<Photo> BuscarValidarFotoProduto(Material material)
        {
            var fotoProduto = new List<Photo>();

            var listaFotoProduto = BuscarListaImagem(material.Codigo).ToList();

            if (listaFotoProduto != null && listaFotoProduto.Count > 0)
            {
                int ordemImagem = 0;

                foreach (var imagem in listaFotoProduto)
                {
                    // Checking here keeps the Uri constructor in GerarFotoPluggTo from receiving
                    // these values.
                    if (!Uri.TryCreate(imagem.DescricaoUrlImagem, UriKind.Absolute, out _))
                        continue;

                    var photo = GerarFotoPluggTo(imagem, ordemImagem);

                    fotoProduto.Add(photo);

                    ordemImagem++;
                }
            }

            return fotoProduto;
        }

        /// <summary>
        /// Builds one PriceTable per price-table item of the material. The LoadWith in
        /// BuscarListaTabelaPreco loads the TabelasPrecos row that supplies the code and label.
        /// </summary>
        private static List<PriceTable> BuscarValidarTabelaPrecoProduto(Material material)
        {
            var listaTabelaPreco = new List<PriceTable>();

            var listaTabelaPrecoProduto = BuscarListaTabelaPreco(material.Codigo).ToList();

            if (listaTabelaPrecoProduto != null && listaTabelaPrecoProduto.Count > 0)
            {
                listaTabelaPrecoProduto.ForEach(x => listaTabelaPreco.Add(GerarTabelaPrecoPluggTo(x)));
            }

            return listaTabelaPreco;
        }

        /// <summary>
        /// Yields at most one StockTable, aggregating every flagged almoxarifado row. Unlike the
        /// Quantity calculation, it has no kardex fallback, so the list is empty when no flagged
        /// row exists.
        /// </summary>
        private static List<StockTable> BuscarValidarTabelaEstoqueProduto(Material material)
        {
            var listaTabelaEstoque = new List<StockTable>();

            var listaTabelaEstoqueProduto = BuscarListaTabelaEstoquePrecoAlmoxarifado()
                .Where(x => x.CodigoMaterial == material.Codigo && x.CodigoFilial == _configuracao.CodigoFilial && x.CodigoEmpresa == _configuracao.CodigoEmpresa && x.BoolIntegrarEcommerce)
                .LoadWith(x => x.Materiais)
                .ToList();

            if (listaTabelaEstoqueProduto.Count > 0)
            {
                // The sale price comes from the material linked to the first row. The promotion is
                // looked up again rather than reused from the product.
                listaTabelaEstoque.Add(GerarTabelaEstoquePluggTo(listaTabelaEstoqueProduto, listaTabelaEstoqueProduto.First().Materiais.ValorVenda, BuscarValidarPromocaoProduto(material)));
            }

            return listaTabelaEstoque;
        }

        private static EOriginProduct BuscarValidarOrigem(Material material)
        {
            // CodigoOrigem is cast to EOrigemMaterial and matched by member; codes 0, 3, 5 and
            // 8, and any unlisted value, all map to National, so a new origin code will silently
            // be sent as National until it gets its own arm.
            return (EOrigemMaterial)material.CodigoOrigem switch
            {
                EOrigemMaterial.Nacional or EOrigemMaterial.NacionalConteudoImportacaoSuperiorQuarentaPorCento or EOrigemMaterial.NacionalConteudoImportacaoInferiorQuarentaPorCento or EOrigemMaterial.NacionalConteudoImportacaoSuperiorSetentaPorCento => EOriginProduct.National,
                EOrigemMaterial.EstrangeiraDireta => EOriginProduct.Estrageira_ImportacaoDireta,
                EOrigemMaterial.EstrangeiraMercadoInterno => EOriginProduct.Estrageira_MercadoInterno,
                EOrigemMaterial.NacionalConformidadeProcessosProdutivos => EOriginProduct.Nacional_ConteudoAcima_40,
                EOrigemMaterial.EstrangeiraImportacaoDireta or EOrigemMaterial.EstrangeiraMercadoInternoCAMEX => EOriginProduct.Estrageira_ImportacaoDireta_SemSimilarNacional,
                _ => EOriginProduct.National,
            };
        }

        /// <summary>
        /// The check is made on the string form of the location code. When that string is empty, or
        /// no location row matches, an empty string is returned instead of null.
        /// </summary>
        private static string BuscarValidarLocalizacaoProduto(Material material)
        {
            return !string.IsNullOrEmpty(material.CodigoLocalizacaoEstoqueCadastro.ToString()) ? _configuracao.Contexto.BuscarTodosRegistros<MaterialLocalizacaoEstoque>(x => x.Codigo == material.CodigoLocalizacaoEstoqueCadastro).FirstOrDefault()?.DescricaoLocalizacao ?? string.Empty : string.Empty;
        }

        private static IQueryable<MaterialIntegracaoApi> BuscarMaterialJaIntegrado() => _configuracao.Contexto.BuscarTodosRegistros<MaterialIntegracaoApi>();
        
        private static IQueryable<MaterialEstoque> BuscarListaTabelaEstoquePreco() => _configuracao.Contexto.BuscarTodosRegistros<MaterialEstoque>();
        
        private static IQueryable<DadosMateriaisKardexEstoqueAlmoxarifado> BuscarListaTabelaEstoquePrecoAlmoxarifado() => _configuracao.Contexto.BuscarTodosRegistros<DadosMateriaisKardexEstoqueAlmoxarifado>();

        private static IQueryable<MaterialKardexEstoque> BuscarListaTabelaEstoqueKardex() => _configuracao.Contexto.BuscarTodosRegistros<MaterialKardexEstoque>();

        private static IQueryable<TabelaPrecoItem> BuscarListaTabelaPreco(int codigoMaterial) => _configuracao.Contexto.BuscarTodosRegistros<TabelaPrecoItem>(x => x.CodigoMaterial == codigoMaterial).LoadWith(x => x.TabelasPrecos);

        /// <summary>
        /// Returns the images of one material, and only when that material has IntegracaoPedidoWeb
        /// set. Sorting descending on Principal puts the principal image first. Ties are broken by
        /// the oldest DataAtualizacao.
        /// </summary>
        private static IQueryable<MaterialEcommerceImagem> BuscarListaImagem(int codigoMaterial) => _configuracao.Contexto.Materiais.SelectMany(material => _configuracao.Contexto.MateriaisEcommerceImagens
                .Where(x => x.CodigoMaterial == material.Codigo), (material, imagem) => new
                {
                    material,
                    imagem
                }).Where(x => x.material.Codigo == codigoMaterial && x.material.IntegracaoPedidoWeb)
                .OrderByDescending(x => x.imagem.Principal).ThenBy(x => x.imagem.DataAtualizacao)
                .Select(x => x.imagem);

        private static IQueryable<MaterialTipoGarantia> BuscarListaGarantia(int codigoGarantia) => _configuracao.Contexto.BuscarTodosRegistros<MaterialTipoGarantia>(x => x.CodigoTipoGarantia == codigoGarantia);

        private static IQueryable<MaterialModelo> BuscarListaModelo(int codigoModelo) => _configuracao.Contexto.BuscarTodosRegistros<MaterialModelo>(x => x.CodigoModelo == codigoModelo);

        private static IQueryable<MaterialMarca> BuscarListaMarca(int codigoMarca) => _configuracao.Contexto.BuscarTodosRegistros<MaterialMarca>(x => x.Codigo == codigoMarca);

        private static IQueryable<MaterialPromocao> BuscarListaPromocao() => _configuracao.Contexto.BuscarTodosRegistros<MaterialPromocao>();

        /// <summary>
        /// Filters by company only, so DefinirPropriedades counts every branch of that company.
        /// </summary>
        private static IQueryable<Filial> BuscarListaFilial() => _configuracao.Contexto.BuscarTodosRegistros<Filial>(x => x.CodigoEmpresa == _configuracao.CodigoEmpresa);

        /// <summary>
        /// Control row for an accepted product. The material code is recovered from External, and
        /// the row is marked active for the PluggTo platform.
        /// </summary>
        private static MaterialIntegracaoApi GerarLogIntegracaoPluggTo(ProductResponse product) =>
            new()
            {
                CodigoEmpresa = _configuracao.CodigoEmpresa,
                CodigoFilial = _configuracao.CodigoFilial,
                CodigoMaterial = Convert.ToInt32(product.Product.External),
                Ativo = true,
                DataIntegracao = DateTime.Now,
                NumeroPlataformaIntegracao = Mivorio.Empresarial.BD.Enumeradores.ETipoPlataformaIntegracao.PluggTo
            };

        /// <summary>
        /// A new GUID is generated on every call, so each run sends a different stock-table code.
        /// Quantity uses the same entry-minus-exit sum as BuscarValidarEstoqueProduto's primary
        /// source.
        /// </summary>
        private static StockTable GerarTabelaEstoquePluggTo(List<DadosMateriaisKardexEstoqueAlmoxarifado> estoque, decimal valorVendaMaterial, double valorPromocao = 0) => new()
        {
            Code = Guid.NewGuid().ToString(),
            Type = "own",
            Priority = "0",
            Quantity = Convert.ToInt64(estoque.Sum(x => (x.NumeroEntrada - x.NumeroSaida))),
            Price = Convert.ToDouble(valorVendaMaterial),
            SpecialPrice = valorPromocao,
            HandlingTime = 0
        };

        /// <summary>
        /// The price-table description serves as both code and label. The maximum price equals the
        /// unit price, and no special price is sent.
        /// </summary>
        private static PriceTable GerarTabelaPrecoPluggTo(TabelaPrecoItem tabelaPreco) => new()
        {
            Code = tabelaPreco.TabelasPrecos.DescricaoTabelaPreco,
            Label = tabelaPreco.TabelasPrecos.DescricaoTabelaPreco,
            Price = Convert.ToDouble(tabelaPreco.ValorUnitario),
            SpecialPrice = 0,
            Action = "overwrite",
            Percentage = 0,
            MinimumPrice = Convert.ToDouble(tabelaPreco.ValorMinimo),
            MaximumPrice = Convert.ToDouble(tabelaPreco.ValorUnitario)
        };

        /// <summary>
        /// Principal images are pinned to order 0; all others keep the running index from
        /// BuscarValidarFotoProduto. The URL doubles as the external identifier.
        /// </summary>
        private static Photo GerarFotoPluggTo(MaterialEcommerceImagem imagem, int ordemImagem) => new()
        {
            Url = new Uri(imagem.DescricaoUrlImagem ?? ""),
            Name = string.Empty,
            Title = string.Empty,
            Order = imagem.Principal ? 0 : ordemImagem,
            External = new Uri(imagem.DescricaoUrlImagem ?? "")
        };

        /// <summary>
        /// Maps one material onto the PluggTo product. Most fields call a BuscarValidar helper that
        /// runs its own queries, so one product needs several round trips; the promotion and
        /// warranty are each looked up twice. Attributes and Link are sent as null, Variations as
        /// an empty list.
        /// </summary>
        private static Product GerarProdutoPluggTo(Material material) => new()
        {
            Sku = material.StockKeepingUnit,
            Ean = material.CodigoCodigoBarra,
            Ncm = material.CodigoNcm,
            Cest = material.CodigoCest,
            Name = material.Descricao,
            External = material.Codigo.ToString(),
            Quantity = BuscarValidarEstoqueProduto(material),
            SpecialPrice = BuscarValidarPromocaoProduto(material),
            Price = Convert.ToDouble(material.ValorVenda),
            ShortDescription = material.DescricaoNf,
            Description = material.Descricao,
            Brand = BuscarValidarMarcaProduto(material),
            Model = BuscarValidarModeloProduto(material),
            Cost = Convert.ToDouble(material.ValorCustoFinal),
            WarrantyTime = Convert.ToInt64(BuscarValidarGarantiaProduto(material, true)),
            WarrantyMessage = BuscarValidarGarantiaProduto(material),
            Link = null,
            Available = new List<object>(),
            Location = BuscarValidarLocalizacaoProduto(material),
            Categories = BuscarValidarCategoriaProduto(material),
            HandlingTime = 0,
            Origin = BuscarValidarOrigem(material),
            ManufactureTime = 0,
            Dimension = BuscarValidarDimensaoProduto(material),
            Attributes = null,
            Photos = BuscarValidarFotoProduto(material),
            PriceTable = BuscarValidarTabelaPrecoProduto(material),
            StockTable = BuscarValidarTabelaEstoqueProduto(material),
            Variations = new List<Variation>()
        };
    }
}
