/*
 * Bundles production, storehouse and merchant data with a UTC game time.
 */
using System;

public class DataFromFile
{
    public ProductionControllerData productionController;
    public StorehouseData storehouse;
    public MerchantData merchant;
    public DateTime gameTime = DateTime.UtcNow;
}
