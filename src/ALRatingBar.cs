/*
 * Shows a row of star sprites. Each of MaxRating slots holds an empty and a full sprite at the
 * same point, and Rating turns on the full sprite for the first Rating slots. Changing MaxRating
 * rebuilds the array, reusing old sprites by index and destroying those beyond the new size. New
 * sprites take the sheet and frames from setImages, so that should be called before MaxRating
 * changes.
 */
using UnityEngine;

public class ALRatingBar : ALLayout
{
    [SerializeField]
    ALSprite[] sprites;

    [SerializeField]
    int _maxRating;

    public int MaxRating
    {
        get
        {
            return _maxRating;
        }
        set
        {
            // No-op when the value is unchanged.
            if ( _maxRating == value )
                return;

            _maxRating = value;

            refresh();
        }
    }

    [SerializeField]
    int _rating;

    [SerializeField]
    int sheetIndex;

    [SerializeField]
    Frame frameEmpty;

    [SerializeField]
    Frame frameFull;

    public int Rating
    {
        get
        {
            return _rating;
        }
        set
        {
            if ( _rating == value )
                return;

            _rating = value;

            refreshRating();
        }
    }


    public void setImages ( int sheetIndex, Frame frameEmpty, Frame frameFull )
    {
        this.sheetIndex = sheetIndex;
        this.frameEmpty = frameEmpty;
        this.frameFull = frameFull;
    }

    void refresh()
    {
        var oldSprites = sprites;

        // Slot k uses index 2k for its empty sprite and 2k+1 for its full one.
        sprites = new ALSprite[ _maxRating * 2 ];

        // Slot centers are spread evenly across the width: with 4 slots the ratios are 0.125,
        // 0.375, 0.625 and 0.875, at half height.
        float progress = 1f / _maxRating;
        int index;

        for ( index = 0; index < _maxRating; index ++ )
        {
            var position = new Vector2( ( index + 0.5f ) * progress, 0.5f );
            
            int emptyStar = index * 2;
            int fullStar = emptyStar + 1;

            sprites[emptyStar] = getSprite( oldSprites, emptyStar, frameEmpty );
            sprites[emptyStar].Z = 0f;
            sprites[emptyStar].positionRatio = position;

            sprites[fullStar] = getSprite( oldSprites, fullStar, frameFull );
            // Offsets the full star in z from the empty star at the same point.
            sprites[fullStar].Z = -0.0001f;
            sprites[fullStar].positionRatio = position;
            sprites[fullStar].enabled = false;
        }

        for ( index = _maxRating * 2; index < oldSprites.getLength(); index ++ )
        {
            var sprite = oldSprites[ index ];
            this.DestroyObj( sprite.gameObject );
        }

        refreshRating();


        Dirty = true;
    }

    /// <summary>
    /// Turns on the full sprites for min(rating, max) slots and turns off the rest. Rating 2 of 5
    /// enables indices 1 and 3 and disables 5, 7 and 9.
    /// </summary>
    private void refreshRating ()
    {
        int i = 0;
        for ( ; i < _rating && i < _maxRating; i ++ )
        {
            sprites[i*2+1].enabled = true;
        }
        for ( ; i < _maxRating; i ++ )
        {
            sprites[i*2+1].enabled = false;
        }
    }

    private ALSprite getSprite ( ALSprite[] oldSprites, int index, Frame frame )
    {
        // Reuses the old sprite at this index when there is one. Otherwise it creates a sprite
        // with Position and AutoScale set and appends it as a child.
        if ( oldSprites.getLength() <= index )
        {
            var sprite = generateSprite( sheetIndex, frame, "star" );
            sprite.layoutMode = ALLayoutableTransform.LayoutMode.Position | ALLayoutableTransform.LayoutMode.AutoScale;
            return sprite;
        }
        else
        {
            return oldSprites[ index ];
        }
    }

}
